/* Stand-in for the Windows API DLLs (kernel32, user32, imm32) on Linux, mapped by <dllmap> in the
 * assemblies' .dll.config files. Strings arrive as UTF-8 char* (Mono's marshalling), so INI files are
 * UTF-8 here. Exports, as the C# code declares them:
 *   kernel32: GetPrivateProfileString, WritePrivateProfileString - real INI reading and writing
 *             (case-insensitive sections/keys, Windows paths mapped as MONO_IOMAP does)
 *   user32:   SendMessage, SendMessageA, PostMessage, ReleaseCapture, ShowWindow, SetForegroundWindow,
 *             FindWindow, FindWindowEx, GetDesktopWindow, GetWindowText, GetScrollPos, SetScrollPos,
 *             GetScrollRange - no native windows to act on: no window found, no effect
 *   imm32:    ImmGetContext, ImmGetOpenStatus, ImmSetOpenStatus, ImmGetConversionStatus,
 *             ImmSimulateHotKey, ImmReleaseContext - no input method context */
#include <dirent.h>
#include <limits.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

/* Backslashes become slashes, a drive letter is dropped, and each component that does not exist
 * as written is replaced by an entry of its directory whose name differs only by case. */
static void mappath(const char *in, char *out)
{
    char part[NAME_MAX + 1];
    struct stat st;
    size_t o = 0;
    if (in[0] && in[1] == ':') in += 2;
    if (*in == '/' || *in == '\\') out[o++] = '/';
    out[o] = 0;
    while (*in) {
        size_t n = 0;
        while (*in == '/' || *in == '\\') in++;
        while (*in && *in != '/' && *in != '\\' && n < NAME_MAX) part[n++] = *in++;
        if (!n) break;
        part[n] = 0;
        if (o + n + 2 >= PATH_MAX) break;
        strcpy(out + o, part);
        if (stat(out, &st) != 0) {
            DIR *d;
            struct dirent *e;
            out[o] = 0;
            if ((d = opendir(o ? out : ".")) != NULL) {
                while ((e = readdir(d)) != NULL)
                    if (!strcasecmp(e->d_name, part)) { strcpy(part, e->d_name); break; }
                closedir(d);
            }
            strcpy(out + o, part);
        }
        o += n;
        if (*in) out[o++] = '/', out[o] = 0;
    }
}

static char *load(const char *path, size_t *n)
{
    FILE *f = fopen(path, "rb");
    char *d;
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    *n = ftell(f);
    rewind(f);
    d = malloc(*n + 1);
    *n = fread(d, 1, *n, f);
    d[*n] = 0;
    fclose(f);
    return d;
}

static const char *skipws(const char *s, const char *e) { while (s < e && (unsigned char)*s <= ' ') s++; return s; }
static const char *backws(const char *s, const char *e) { while (e > s && (unsigned char)e[-1] <= ' ') e--; return e; }
static int same(const char *s, const char *e, const char *name) { return name && (size_t)(e - s) == strlen(name) && !strncasecmp(s, name, e - s); }

/* One line of the file: [*ls, *le) with its line end; the name is a section name (returns 1) or a
 * key (returns 2, vs..ve the value), else 0. */
static int parse(const char *ls, const char *le, const char **ns, const char **ne, const char **vs, const char **ve)
{
    const char *s = skipws(ls, le), *e = backws(s, le), *eq;
    if (s < e && *s == '[') {
        const char *c = memchr(s, ']', e - s);
        *ns = skipws(s + 1, c ? c : e);
        *ne = backws(*ns, c ? c : e);
        return 1;
    }
    if (s == e || *s == ';' || !(eq = memchr(s, '=', e - s))) return 0;
    *ns = s;
    *ne = backws(s, eq);
    *vs = skipws(eq + 1, e);
    *ve = e;
    if (*ve - *vs >= 2 && (**vs == '"' || **vs == '\'') && (*ve)[-1] == **vs) (*vs)++, (*ve)--;
    return 2;
}

#define LINES(d, n, p, q) for (p = (d) + ((n) >= 3 && !memcmp(d, "\xEF\xBB\xBF", 3) ? 3 : 0); p < (d) + (n); p = q) \
    if ((q = memchr(p, '\n', (d) + (n) - p)) ? ++q : (q = (d) + (n)))

/* Copies [s, e) into buf, at most room bytes and no part of a UTF-8 character; returns how many. */
static int put(char *buf, int room, const char *s, const char *e)
{
    int m = e - s < room ? (int)(e - s) : room;
    if (m < e - s) while (m > 0 && (s[m] & 0xC0) == 0x80) m--;
    memcpy(buf, s, m > 0 ? m : 0);
    return m > 0 ? m : 0;
}

/* A NULL section lists the section names, a NULL key the section's keys, each ended by a 0 and the
 * list by another one; a list that does not fit is cut and returns size - 2. */
int GetPrivateProfileString(const char *sec, const char *key, const char *def, char *buf, int size, const char *file)
{
    char path[PATH_MAX];
    const char *p, *q, *ns, *ne, *vs, *ve;
    size_t n = 0;
    char *d;
    int len = 0, in = 0, list = !sec || !key, found = 0, k, m;
    if (!buf || size <= 0 || (list && size < 2)) return buf && size > 0 ? buf[0] = 0 : 0;
    mappath(file ? file : "", path);
    d = load(path, &n);
    if (d) LINES(d, n, p, q) {
        if (!(k = parse(p, q, &ns, &ne, &vs, &ve))) continue;
        if (k == 1) in = same(ns, ne, sec);
        if (!list && k == 2 && in && same(ns, ne, key)) {
            len = put(buf, size - 1, vs, ve);
            found = 1;
            break;
        }
        if (list && ((k == 1 && !sec) || (k == 2 && in))) {
            len += m = put(buf + len, size - len - 2, ns, ne);
            buf[len++] = 0;
            if (m < ne - ns) { buf[len] = 0; free(d); return size - 2; }
        }
    }
    free(d);
    if (!list && !found) {
        def = def ? def : "";
        len = put(buf, size - 1, def, backws(def, def + strlen(def)));
    }
    buf[len] = 0;
    return len;
}

/* Replaces the key's value in place or adds the key after the section's last line (a new section goes
 * to the end of the file, a new file is created); a NULL value deletes the key, a NULL key the section
 * (only the first section of that name counts, as on Windows). */
int64_t WritePrivateProfileString(const char *sec, const char *key, const char *val, const char *file)
{
    char path[PATH_MAX];
    const char *p, *q, *ns, *ne, *vs, *ve, *nl, *hs = NULL, *send = NULL, *last = NULL, *ks = NULL, *ke = NULL, *cut, *resume;
    const char *kn = key;
    int kl = key ? strlen(key) : 0, k, ok = 1;
    size_t n = 0;
    char *d;
    FILE *f;
    if (!sec) return 0;
    mappath(file ? file : "", path);
    d = load(path, &n);
    nl = d && !strstr(d, "\r\n") && strchr(d, '\n') ? "\n" : "\r\n";
    if (d) LINES(d, n, p, q) {
        k = parse(p, q, &ns, &ne, &vs, &ve);
        if (k == 1 && hs) { send = p; break; }
        if (k == 1 && same(ns, ne, sec)) { hs = p; last = q; continue; }
        if (!hs) continue;
        if (skipws(p, q) < q) last = q;
        if (k == 2 && same(ns, ne, key)) { ks = p; ke = q; kn = ns; kl = ne - ns; break; }
    }
    if (!key ? !hs : !ks && !val) { free(d); return 1; }
    if (!key) cut = hs, resume = send ? send : d + n;
    else if (ks) cut = ks, resume = ke;
    else cut = resume = hs ? last : d ? d + n : NULL;
    if ((f = fopen(path, "wb")) == NULL) { free(d); return 0; }
    if (d) fwrite(d, 1, cut - d, f);
    if (key && val) {
        if (cut && cut > d && cut[-1] != '\n') fputs(nl, f);
        if (!hs) fprintf(f, "[%s]%s", sec, nl);
        fprintf(f, "%.*s=%s%s", kl, kn, val, nl);
    }
    if (d) fwrite(resume, 1, d + n - resume, f);
    ok = fclose(f) == 0;
    free(d);
    return ok;
}

typedef void *HANDLE;
HANDLE SendMessage(HANDLE w, int m, int wp, int lp) { return 0; }
HANDLE SendMessageA(HANDLE w, int m, int wp, int lp) { return 0; }
int PostMessage(HANDLE w, int m, int wp, int lp) { return 0; }
int ReleaseCapture(void) { return 1; }
int ShowWindow(HANDLE w, int cmd) { return 0; }
int SetForegroundWindow(HANDLE w) { return 0; }
HANDLE FindWindow(const char *cls, const char *name) { return 0; }
HANDLE FindWindowEx(HANDLE parent, HANDLE after, const char *cls, const char *name) { return 0; }
HANDLE GetDesktopWindow(void) { return 0; }
int GetWindowText(HANDLE w, char *buf, int max) { if (buf && max > 0) buf[0] = buf[max > 1] = 0; return 0; }
int GetScrollPos(HANDLE w, int bar) { return 0; }
int SetScrollPos(HANDLE w, int bar, int pos, int redraw) { return 0; }
int GetScrollRange(HANDLE w, int bar, int *min, int *max) { *min = *max = 0; return 1; }
HANDLE ImmGetContext(HANDLE w) { return 0; }
int ImmGetOpenStatus(HANDLE imc) { return 0; }
int ImmSetOpenStatus(HANDLE imc, int open) { return 0; }
int ImmGetConversionStatus(HANDLE imc, int *conv, int *sent) { return 0; }
int ImmSimulateHotKey(HANDLE w, int key) { return 0; }
int ImmReleaseContext(HANDLE w, HANDLE imc) { return 1; }
