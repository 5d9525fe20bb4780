// Stand-in for WattUnicodeForVsto.dll, the native term-base and sentence engine: a .NET assembly with the original
// file name whose public static methods are its exports (bound by DllLoader). The term base (data\wstdb.dat) is a
// SQLite file with the tables term and zhiyi (queries); GetTerms answers the JSON of LocalTerm.
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Valdavia.Framework.Business;

namespace Valdavia.Engines
{
    public static class WattUnicodeForVsto
    {
        private static int objects;
        private static SQLiteConnection db;
        private static int srcLangID, tarLangID;

        private const string Schema = "create table if not exists term(ID integer primary key autoincrement, SrcLangID integer not null, "
            + "TarLangID integer not null, Src text not null, Tar text not null, Speciality text not null default '', ProjectID text not null default '', "
            + "UserID text not null default '', AuditTag integer not null default 0, AddTime real not null, unique(SrcLangID,TarLangID,Src,Tar));"
            + "create table if not exists zhiyi(ID integer primary key autoincrement, SrcLangID integer not null, TarLangID integer not null, "
            + "Src text not null, Tar text not null, ProjectID text not null default '', DocID text not null default '', "
            + "UserID text not null default '', AddTime real not null);";

        /// <summary>
        /// Abbreviations whose full stop does not end a sentence (a single letter, as an initial, neither).
        /// </summary>
        private static readonly string[] Abbreviations = { "mr", "mrs", "ms", "dr", "prof", "sr", "jr", "st", "vs", "etc", "e.g", "i.e",
            "fig", "figs", "inc", "ltd", "co", "corp", "dept", "approx", "vol", "pp", "ca", "cf", "al", "eq" };

        public static void CreateWattObj()
        {
            objects++;
        }

        public static void FreeWattObj()
        {
            if (objects > 0 && --objects == 0 && db != null)
            {
                db.Dispose();
                db = null;
            }
        }

        /// <summary>
        /// Opens (or creates) the term base DBFile for the language pair; an empty DBFile means no term base.
        /// </summary>
        public static void SetPrjInfo(ref object WorkingPath, ref object DBFile, int SrcLanID, int TarLanID, ref object ProjectID,
            ref object DocID, ref object HangYe, ref object AddUserID, ref object AddUserType, int TermLeverNum)
        {
            srcLangID = SrcLanID;
            tarLangID = TarLanID;
            if (db != null)
                db.Dispose();
            db = null;
            string file = EngineText.NativePath(Convert.ToString(DBFile));
            if (file.Length == 0)
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            db = new SQLiteConnection("Data Source=" + file);
            db.Open();
            Command(Schema).ExecuteNonQuery();
        }

        /// <summary>
        /// The terms of the language pair found in Src (whole words in Latin scripts, ignoring case), in the order
        /// they occur, as {"Terms":[MatchTerm...]}; "" when there are none.
        /// </summary>
        public static void GetTerms(ref object Src, ref object sTermList)
        {
            sTermList = "";
            string text = Convert.ToString(Src);
            if (db == null || text.Length == 0)
                return;
            List<KeyValuePair<int, MatchTerm>> found = new List<KeyValuePair<int, MatchTerm>>();
            using (SQLiteDataReader reader = Command("select Src,Tar,Speciality,UserID,AuditTag,AddTime from term where SrcLangID=@srcLang and TarLangID=@tarLang",
                "@srcLang", srcLangID, "@tarLang", tarLangID).ExecuteReader())
            {
                while (reader.Read())
                {
                    int at = EngineText.IndexOfWord(text, reader.GetString(0));
                    if (at < 0)
                        continue;
                    MatchTerm term = new MatchTerm();
                    term.Source = reader.GetString(0);
                    term.Target = reader.GetString(1);
                    term.SpecilatyId = reader.GetString(2);
                    term.Username = reader.GetString(3);
                    term.AuditTag = reader.GetInt64(4) != 0;
                    term.Status = term.AuditTag ? 1 : 0;
                    term.Addtime = reader.GetDouble(5);
                    term.TermFrom = TermComeFrom.local;
                    found.Add(new KeyValuePair<int, MatchTerm>(at, term));
                }
            }
            if (found.Count == 0)
                return;
            found.Sort(delegate(KeyValuePair<int, MatchTerm> a, KeyValuePair<int, MatchTerm> b)
            {
                return a.Key != b.Key ? a.Key.CompareTo(b.Key) : b.Value.Source.Length.CompareTo(a.Value.Source.Length);
            });
            LocalTerm result = new LocalTerm();
            result.Terms = found.ConvertAll(delegate(KeyValuePair<int, MatchTerm> pair) { return pair.Value; });
            sTermList = JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// Adds the term to the term base of the language pair (a term added here is not yet audited); the same
        /// pair again renews it.
        /// </summary>
        public static bool AddTerm(ref object sSrc, ref object sTar, ref object Speciality, ref object sXMID, ref object sUserID)
        {
            string src = Convert.ToString(sSrc).Trim(), tar = Convert.ToString(sTar).Trim();
            if (db == null || src.Length == 0 || tar.Length == 0)
                return false;
            Command("insert or replace into term(SrcLangID,TarLangID,Src,Tar,Speciality,ProjectID,UserID,AddTime) "
                + "values(@srcLang,@tarLang,@src,@tar,@speciality,@prj,@user,@time)", "@srcLang", srcLangID, "@tarLang", tarLangID,
                "@src", src, "@tar", tar, "@speciality", Convert.ToString(Speciality), "@prj", Convert.ToString(sXMID),
                "@user", Convert.ToString(sUserID), "@time", Now()).ExecuteNonQuery();
            return true;
        }

        /// <summary>
        /// Writes the terms of the language pair as "source=target" lines (UTF-8) to TermFile; an industry other
        /// than "" or "-1" keeps the terms of that industry and those without one.
        /// </summary>
        public static bool ExportTerms(int Src, int Tar, ref object hangYe, ref object TermFile)
        {
            string industry = Convert.ToString(hangYe);
            if (db == null)
                return false;
            StringBuilder lines = new StringBuilder();
            using (SQLiteDataReader reader = Command("select Src,Tar from term where SrcLangID=@srcLang and TarLangID=@tarLang "
                + "and (@industry in ('','-1') or Speciality in ('',@industry)) order by Src", "@srcLang", Src, "@tarLang", Tar,
                "@industry", industry).ExecuteReader())
            {
                while (reader.Read())
                    lines.Append(reader.GetString(0)).Append('=').Append(reader.GetString(1)).Append("\r\n");
            }
            string file = EngineText.NativePath(Convert.ToString(TermFile));
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllText(file, lines.ToString(), new UTF8Encoding(false));
            return true;
        }

        /// <summary>
        /// Records a query (质疑) on a sentence pair.
        /// </summary>
        public static bool AddZhiYi(ref object src, ref object tar, ref object xmid, ref object docid, ref object userid)
        {
            if (db == null)
                return false;
            Command("insert into zhiyi(SrcLangID,TarLangID,Src,Tar,ProjectID,DocID,UserID,AddTime) values(@srcLang,@tarLang,@src,@tar,@prj,@doc,@user,@time)",
                "@srcLang", srcLangID, "@tarLang", tarLangID, "@src", Convert.ToString(src), "@tar", Convert.ToString(tar),
                "@prj", Convert.ToString(xmid), "@doc", Convert.ToString(docid), "@user", Convert.ToString(userid), "@time", Now()).ExecuteNonQuery();
            return true;
        }

        /// <summary>
        /// The sentences of the text, one a line (CRLF).
        /// </summary>
        public static void WrapSentence(ref object src, ref object sSentList)
        {
            string text = Convert.ToString(src);
            List<string> lines = new List<string>();
            foreach (int[] sentence in Split(text))
                lines.Add(text.Substring(sentence[0], sentence[1]));
            sSentList = string.Join("\r\n", lines.ToArray());
        }

        /// <summary>
        /// The sentences of the text as "start=length" lines (CRLF), start counted from 1.
        /// </summary>
        public static void WrapSentencePos(ref object src, ref object sSentList)
        {
            List<string> lines = new List<string>();
            foreach (int[] sentence in Split(Convert.ToString(src)))
                lines.Add((sentence[0] + 1) + "=" + sentence[1]);
            sSentList = string.Join("\r\n", lines.ToArray());
        }

        /// <summary>
        /// Start and length of each sentence without the white space around it. A sentence ends at a line,
        /// paragraph, cell or page break, after 。！？； and, when white space, a CJK character or the end follows,
        /// after . ! ? ; (with closing quotes and brackets). A full stop after an abbreviation or an initial, or
        /// followed by a lower-case word, ends nothing; one inside a number or a name (3.14, www.a.com) neither.
        /// </summary>
        private static List<int[]> Split(string text)
        {
            List<int[]> sentences = new List<int[]>();
            int start = 0;
            for (int i = 0; i <= text.Length; i++)
            {
                int end = -1, next = i + 1;
                char c = i < text.Length ? text[i] : '\n';
                if (c == '\r' || c == '\n' || c == '\v' || c == '\a' || c == '\f')
                    end = i;
                else if ("。！？；.!?;".IndexOf(c) >= 0)
                {
                    while (next < text.Length && "。！？；.!?;\"'”’)]}）】」』》".IndexOf(text[next]) >= 0)
                        next++;
                    if ("。！？；".IndexOf(c) >= 0 || next == text.Length || char.IsWhiteSpace(text[next]) || EngineText.IsCjk(text[next]))
                        end = next;
                    if (end >= 0 && c == '.' && !EndsSentence(text, i, next))
                        end = -1;
                }
                if (end < 0)
                    continue;
                Add(sentences, text, start, end);
                start = c == '\r' || c == '\n' || c == '\v' || c == '\a' || c == '\f' ? i + 1 : end;
                i = start - 1;
            }
            return sentences;
        }

        private static bool EndsSentence(string text, int dot, int next)
        {
            int word = dot;
            while (next == dot + 1 && word > 0 && (EngineText.IsWordChar(text[word - 1]) || (text[word - 1] == '.' && word > 1 && EngineText.IsWordChar(text[word - 2]))))
                word--;
            string before = text.Substring(word, dot - word);
            if (before.Length == 1 && char.IsLetter(before[0]) || Array.IndexOf(Abbreviations, before.ToLowerInvariant()) >= 0)
                return false;
            while (next < text.Length && char.IsWhiteSpace(text[next]) && text[next] != '\r' && text[next] != '\n')
                next++;
            return next == text.Length || !char.IsLower(text[next]);
        }

        private static void Add(List<int[]> sentences, string text, int start, int end)
        {
            while (start < end && char.IsWhiteSpace(text[start]))
                start++;
            while (end > start && char.IsWhiteSpace(text[end - 1]))
                end--;
            if (end > start)
                sentences.Add(new int[] { start, end - start });
        }

        private static SQLiteCommand Command(string sql, params object[] namesAndValues)
        {
            SQLiteCommand cmd = new SQLiteCommand(sql, db);
            for (int i = 0; i < namesAndValues.Length; i += 2)
                cmd.Parameters.AddWithValue((string)namesAndValues[i], namesAndValues[i + 1]);
            return cmd;
        }

        private static double Now()
        {
            return (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
        }
    }
}
