// Stand-in for the TCloud/WTM server (?do=login, sentence_match, sentence_add, config_getspecialty,
// project_createuserproject, glossary_pagelist), the MiniWtm dictionary host (api/dict_query.php,
// api/tcat_terms.php), the E7 term service (api.php) and the info/feedback pages: replies computed from
// the request and the Store, in the shapes the add-ins parse.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace TCloudServer
{
    public class Service
    {
        private const string Wtm = "wtm", E7 = "e7";
        private static readonly JsonSerializerSettings AsciiJson = new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeNonAscii };
        private readonly Store _db;

        public Service(Store db)
        {
            _db = db;
        }

        public Reply Handle(Req r)
        {
            string path = r.Path.ToLowerInvariant();
            if (path.EndsWith("/api.php")) return E7Api(r);
            if (path.EndsWith("/dict_query.php")) return DictQuery(r);
            if (path.EndsWith("/tcat_terms.php")) return TcatTerms(r);
            string act = r["do"].ToLowerInvariant();
            switch (act)
            {
                case "sentence_match": return SentenceMatch(r);
                case "sentence_add": return SentenceAdd(r);
                case "config_getspecialty": return GetSpecialty(r);
                case "project_createuserproject": return CreateProject(r);
                case "glossary_pagelist": return Glossary(r);
            }
            if (act.EndsWith("login") || (act == "" && r.Args.ContainsKey("u"))) return Login(r);
            if (path.Contains("feedback")) return FeedbackPage(r);
            if (path.Contains("info")) return InfoPage(r);
            return Json(new { result = false, error = "未知请求" }, 404);
        }

        #region TCloud/WTM
        private Reply Login(Req r)
        {
            User u = Check(r["u"], r["p"]);
            if (u == null) return Refuse("用户名或密码错误");
            return Json(new { Result = true, Token = Open(u.Name, Wtm, null) });
        }

        private Reply SentenceMatch(Req r)
        {
            if (SessionUser(r["sess"], Wtm) == null) return Refuse("会话无效，请重新登录");
            int src, tar;
            Languages(r, out src, out tar);
            string s = r["s"];
            int min = Int(r["mmr"], 70);
            List<object> sents = r["nms"] == "0" ? new List<object>() : _db.Sentences
                .Where(x => Fits(x.SrcLan, x.TarLan, src, tar))
                .Select(x => new { x, rate = Fuzzy.Rate(s, x.Source) }).Where(m => m.rate >= min)
                .OrderByDescending(m => m.rate).ThenByDescending(m => m.x.AddTime).Take(5)
                .Select(m => (object)new { m.x.Source, m.x.Target, MatchRate = m.rate, m.x.Status, AuditStatus = m.x.Status == 1 ? "已审核" : "未审核",
                    Addtime = m.x.AddTime, Username = m.x.User, Tmtype = m.x.TmType }).ToList();
            List<object> terms = r["nmt"] == "0" ? new List<object>() : _db.Terms
                .Where(t => Fits(t.SrcLan, t.TarLan, src, tar) && Fuzzy.Contains(s, t.Source)).Select(TermJson).ToList();
            return Json(new Dictionary<string, object> {
                { "result", true }, { "match_sentence", sents }, { "match_term", terms }, { "MatchSents", sents }, { "MatchTerms", terms } });
        }

        private Reply SentenceAdd(Req r)
        {
            string user = SessionUser(r["sess"], Wtm);
            if (user == null) return Refuse("会话无效，请重新登录");
            string s = r["s"].Trim(), t = r["t"].Trim();
            if (s.Length == 0 || t.Length == 0) return Refuse("原文或译文为空");
            int src, tar;
            Languages(r, out src, out tar);
            Sentence e = r["modify"] == "1" ? _db.Sentences.LastOrDefault(x => x.Source == s && x.SrcLan == src && x.TarLan == tar) : null;
            if (e == null)
            {
                e = new Sentence { Id = _db.Sentences.Select(x => x.Id).DefaultIfEmpty(0).Max() + 1, Source = s, SrcLan = src, TarLan = tar, Status = 0 };
                _db.Sentences.Add(e);
            }
            e.Target = t;
            e.User = user;
            e.AddTime = Store.Now();
            e.TmType = r["tmtype"];
            e.Project = r["pid"];
            _db.Save("sentences.json", _db.Sentences);
            return Json(new { result = true, id = e.Id });
        }

        private Reply GetSpecialty(Req r)
        {
            int v = Int(r["v"], 0);
            Specialties sp = _db.Specialties;
            return Json(new { Result = true, Version = sp.Version, Specialtys = v == -1 || v == sp.Version ? new List<Specialty>() : sp.Specialtys });
        }

        private Reply CreateProject(Req r)
        {
            string user = SessionUser(r["sess"], Wtm);
            if (user == null) return Refuse("会话无效，请重新登录");
            if (r["pnm"] == "") return Refuse("项目名为空");
            Project p = _db.Projects.FirstOrDefault(x => x.User == user && x.Name == r["pnm"] && x.DocId == r["did"]);
            if (p == null)
            {
                p = new Project { TaskId = (1001 + _db.Projects.Count).ToString(), Name = r["pnm"], DocId = r["did"], User = user, Created = Store.Now() };
                _db.Projects.Add(p);
            }
            p.DocName = r["dnm"];
            p.SrcLan = Int(r["slid"], 0);
            p.TarLan = Int(r["tlid"], 0);
            p.SpecialtyId = r["spid"];
            _db.Save("projects.json", _db.Projects);
            return Json(new { result = true, task_id = p.TaskId });
        }

        private Reply Glossary(Req r)
        {
            if (SessionUser(r["sess"], Wtm) == null) return Page("项目术语", "<p>会话无效，请重新登录后再查看项目术语。</p>", 403);
            Project p = FindProject(r);
            int src, tar;
            Languages(r, out src, out tar);
            string spec = p == null ? "" : p.SpecialtyId ?? "";
            List<Term> list = _db.Terms.Where(t => Fits(t.SrcLan, t.TarLan, src, tar) && (spec == "" || spec == "0" || t.SpecialtyId == spec)).ToList();
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<h3>项目术语：{0}</h3>", H(p == null ? r["pid"] : p.Name + " / " + p.DocName));
            sb.Append("<table border='1' cellspacing='0' cellpadding='4'><tr><th>序号</th><th>原文</th><th>译文</th><th>行业</th><th>添加人</th><th>添加时间</th></tr>");
            for (int i = 0; i < list.Count; i++)
                sb.AppendFormat("<tr><td>{0}</td><td>{1}</td><td>{2}</td><td>{3}</td><td>{4}</td><td>{5}</td></tr>", i + 1, H(list[i].Source), H(list[i].Target),
                    H(SpecialtyName(list[i].SpecialtyId)), H(list[i].User), Date(list[i].AddTime));
            sb.AppendFormat("</table><p>共 {0} 条</p>", list.Count);
            return Page("项目术语", sb.ToString(), 200);
        }
        #endregion

        #region MiniWtm
        private Reply DictQuery(Req r)
        {
            int src = Int(r["source_language_id"], 0), tar = Int(r["target_language_id"], 0);
            string w = r["source"].Trim();
            var list = _db.Terms.Where(t => Fits(t.SrcLan, t.TarLan, src, tar) && string.Equals(t.Source.Trim(), w, StringComparison.OrdinalIgnoreCase))
                .Select(t => t.Target).Distinct().Select(x => new { Source = w, Target = x }).ToList();
            return Json(new { WTMmeanings = list });
        }

        private Reply TcatTerms(Req r)
        {
            string w = r["text"].Trim();
            if (w.Length == 0) return Refuse("搜索词为空");
            int src = Int(r["srclang"], 0), tar = Int(r["tgtlang"], 0);
            Count c = Tally(_db.Searches, w, src, tar);
            _db.Save("searchwords.json", _db.Searches);
            var terms = _db.Terms.Where(t => Fits(t.SrcLan, t.TarLan, src, tar) && t.Source.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(t => new { t.Source, t.Target }).ToList();
            return Json(new { result = true, text = w, count = c.Times, terms });
        }
        #endregion

        #region E7
        private Reply E7Api(Req r)
        {
            string sid = r.Cookie, setCookie = null;
            if (sid == "")
            {
                sid = Guid.NewGuid().ToString("N");
                setCookie = "E7SID=" + sid + "; path=/";
            }
            XElement body;
            string user = SessionUser(r["t"], E7);
            int l = Int(r["l"], 0), p = Int(r["p"], 0);
            switch (r["i"])
            {
                case "1":
                    User u = Check(r["u"], r["p"]);
                    body = u == null ? Result(new XElement("Login", new XAttribute("Status", "0"), new XAttribute("Error", "用户名或密码错误")))
                        : Result(new XElement("Login", new XAttribute("Status", "1"), new XAttribute("Token", Open(u.Name, E7, sid))));
                    break;
                case "2":
                    if (user == null) { body = E7Refuse(); break; }
                    User me = _db.Users.First(x => x.Name == user);
                    body = Result(new XElement("Self", Groups(user, l, p)));
                    foreach (User f in _db.Users.Where(x => me.Friends.Contains(x.Name)))
                        body.Add(new XElement("Friend", new XAttribute("UserID", f.Name), new XAttribute("UserName", f.Name), Groups(f.Name, l, p)));
                    break;
                case "3":
                    if (user == null) { body = E7Refuse(); break; }
                    E7Group g = _db.E7Groups.FirstOrDefault(x => x.GroupID == r["g"] && Visible(user, x) && Fits(x.SrcLan, x.TarLan, l, p));
                    body = Result(new XElement("Terms", new XAttribute("GroupID", r["g"]), g == null ? null : g.Terms.Select(t =>
                        new XElement("Term", new XAttribute("TermID", t.TermID), new XAttribute("Source", t.Source), new XAttribute("Target", t.Target)))));
                    break;
                case "5":
                    int n = _db.Sessions.RemoveAll(x => x.Kind == E7 && x.Cookie == sid);
                    _db.Save("sessions.json", _db.Sessions);
                    body = n > 0 ? new XElement("Logout", new XAttribute("Status", "1"))
                        : Result(new XElement("Logout", new XAttribute("Status", "0"), new XAttribute("Error", "未登录")));
                    break;
                default:
                    body = Result(new XElement("Error", new XAttribute("Status", "0"), new XAttribute("Error", "未知请求")));
                    break;
            }
            return new Reply { Type = "text/xml; charset=utf-8", Body = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + body.ToString(SaveOptions.DisableFormatting), SetCookie = setCookie };
        }

        private IEnumerable<XElement> Groups(string owner, int l, int p)
        {
            return _db.E7Groups.Where(g => g.Owner == owner && Fits(g.SrcLan, g.TarLan, l, p))
                .Select(g => new XElement("Group", new XAttribute("GroupID", g.GroupID), new XAttribute("GroupName", g.GroupName)));
        }

        private bool Visible(string user, E7Group g)
        {
            return g.Owner == user || _db.Users.Any(u => u.Name == user && u.Friends.Contains(g.Owner));
        }

        private static XElement Result(XElement child)
        {
            return new XElement("Result", child);
        }

        private static XElement E7Refuse()
        {
            return Result(new XElement("Error", new XAttribute("Status", "0"), new XAttribute("Error", "令牌无效，请重新登录")));
        }
        #endregion

        #region Pages
        private Reply InfoPage(Req r)
        {
            StringBuilder sb = new StringBuilder("<h3>TCloud 信息发布</h3><ul>");
            sb.AppendFormat("<li>公共语料：{0} 句对</li><li>术语：{1} 条</li><li>行业：{2} 个</li><li>用户项目：{3} 个</li></ul>",
                _db.Sentences.Count, _db.Terms.Count, _db.Specialties.Specialtys.Count, _db.Projects.Count);
            sb.Append("<p>最新语料：</p><ol>");
            foreach (Sentence s in _db.Sentences.OrderByDescending(x => x.AddTime).Take(3))
                sb.AppendFormat("<li>{0}<br/>{1}（{2}，{3}）</li>", H(s.Source), H(s.Target), H(s.User), Date(s.AddTime));
            sb.Append("</ol>");
            if (r["mac"] != "")
            {
                Count c = Tally(_db.Visits, r["mac"], 0, 0);
                _db.Save("visits.json", _db.Visits);
                sb.AppendFormat("<p>本机第 {0} 次访问。</p>", c.Times);
            }
            return Page("TCloud 信息发布", sb.ToString(), 200);
        }

        private Reply FeedbackPage(Req r)
        {
            string note = "";
            if (r["content"].Trim() != "")
            {
                _db.Feedbacks.Add(new Feedback { Time = Store.Now(), Text = r["content"].Trim() });
                _db.Save("feedback.json", _db.Feedbacks);
                note = string.Format("<p>谢谢您的反馈！已收到 {0} 条意见。</p>", _db.Feedbacks.Count);
            }
            return Page("意见反馈", note + "<h3>意见反馈</h3><form method='post'><textarea name='content' rows='8' cols='50'></textarea><br/><input type='submit' value='提交'/></form>", 200);
        }
        #endregion

        #region Helpers
        private User Check(string name, string password)
        {
            return _db.Users.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase) && x.Password == password);
        }

        private string Open(string user, string kind, string cookie)
        {
            Session s = new Session { Token = Guid.NewGuid().ToString("N"), User = user, Kind = kind, Cookie = cookie, Created = Store.Now() };
            _db.Sessions.Add(s);
            _db.Save("sessions.json", _db.Sessions);
            return s.Token;
        }

        private string SessionUser(string token, string kind)
        {
            Session s = _db.Sessions.FirstOrDefault(x => token != "" && x.Token == token && x.Kind == kind);
            return s == null ? null : s.User;
        }

        private Project FindProject(Req r)
        {
            return _db.Projects.FirstOrDefault(x => r["tid"] != "" && x.TaskId == r["tid"]) ?? _db.Projects.LastOrDefault(x => r["pid"] != "" && x.Name == r["pid"]);
        }

        private void Languages(Req r, out int src, out int tar)
        {
            Project p = FindProject(r);
            Match m = Regex.Match(r["pid"], @"_(\d+)_(\d+)$");
            src = p != null ? p.SrcLan : m.Success ? int.Parse(m.Groups[1].Value) : 0;
            tar = p != null ? p.TarLan : m.Success ? int.Parse(m.Groups[2].Value) : 0;
        }

        private static bool Fits(int a, int b, int src, int tar)
        {
            return (src == 0 || a == 0 || a == src) && (tar == 0 || b == 0 || b == tar);
        }

        private static Count Tally(List<Count> list, string key, int src, int tar)
        {
            Count c = list.FirstOrDefault(x => x.Key == key && x.SrcLan == src && x.TarLan == tar);
            if (c == null) list.Add(c = new Count { Key = key, SrcLan = src, TarLan = tar });
            c.Times++;
            c.Last = Store.Now();
            return c;
        }

        private object TermJson(Term t)
        {
            return new { t.Source, t.Target, Username = t.User, user_id = t.User, level = t.Level, ctime = Date(t.AddTime), Addtime = t.AddTime,
                t.Status, AuditTag = t.Status == 1, SpecilatyId = t.SpecialtyId, Speciality = SpecialtyName(t.SpecialtyId) };
        }

        private string SpecialtyName(string id)
        {
            Specialty s = _db.Specialties.Specialtys.FirstOrDefault(x => x.Id == id);
            return s == null ? "" : s.Name;
        }

        private static int Int(string s, int fallback)
        {
            int v;
            return int.TryParse(s, out v) ? v : fallback;
        }

        private static string Date(long unix)
        {
            return new DateTime(1970, 1, 1).AddSeconds(unix).ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
        }

        private static string H(string s)
        {
            return (s ?? "").Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&#39;");
        }

        private static Reply Json(object value, int status = 200)
        {
            return new Reply { Status = status, Type = "application/json; charset=utf-8", Body = JsonConvert.SerializeObject(value, AsciiJson) };
        }

        private static Reply Refuse(string error)
        {
            return Json(new { result = false, error });
        }

        private static Reply Page(string title, string body, int status)
        {
            return new Reply { Status = status, Type = "text/html; charset=utf-8",
                Body = "<!DOCTYPE html><html><head><meta charset='utf-8'/><title>" + H(title) + "</title></head><body>" + body + "</body></html>" };
        }
        #endregion
    }

    public static class Fuzzy
    {
        /// <summary>Similarity in percent: 100 less the word/character edit distance over the longer length; 100 only for the same text.</summary>
        public static int Rate(string a, string b)
        {
            List<string> x = Tokens(a), y = Tokens(b);
            int n = Math.Max(x.Count, y.Count);
            if (n == 0) return 0;
            int[] d = Enumerable.Range(0, y.Count + 1).ToArray();
            for (int i = 1; i <= x.Count; i++)
            {
                int diag = d[0];
                d[0] = i;
                for (int j = 1; j <= y.Count; j++)
                {
                    int up = d[j];
                    d[j] = Math.Min(Math.Min(d[j] + 1, d[j - 1] + 1), diag + (x[i - 1] == y[j - 1] ? 0 : 1));
                    diag = up;
                }
            }
            int rate = (int)Math.Floor(100.0 * (n - d[y.Count]) / n);
            return rate == 100 && a.Trim() != b.Trim() ? 99 : rate;
        }

        public static bool Contains(string text, string term)
        {
            term = (term ?? "").Trim();
            if (term.Length == 0) return false;
            string pattern = (Word(term[0]) ? @"(?<![\p{L}\p{N}])" : "") + Regex.Escape(term) + (Word(term[term.Length - 1]) ? @"(?![\p{L}\p{N}])" : "");
            return Regex.IsMatch(text ?? "", pattern, RegexOptions.IgnoreCase);
        }

        private static bool Word(char c)
        {
            return c < 0x2E80 && char.IsLetterOrDigit(c);
        }

        private static List<string> Tokens(string s)
        {
            List<string> list = new List<string>();
            StringBuilder w = new StringBuilder();
            foreach (char c in (s ?? "").ToLowerInvariant())
            {
                if (Word(c)) { w.Append(c); continue; }
                if (w.Length > 0) { list.Add(w.ToString()); w.Clear(); }
                if (!char.IsWhiteSpace(c)) list.Add(c.ToString());
            }
            if (w.Length > 0) list.Add(w.ToString());
            return list;
        }
    }
}
