// Stand-in for MatchSentenceDll.dll, the native translation-memory engine: a .NET assembly with the original file
// name whose public static methods are its exports (bound by DllLoader). The memory is the SQLite database
// Data\wstdb.db3, created from Data\wstdb.sql beside this assembly; fuzzy match is the edit distance over words
// (single characters for CJK scripts).
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Valdavia.Framework.Business;

namespace Valdavia.Engines
{
    public static class MatchSentenceDll
    {
        private static int objects;
        private static SQLiteConnection db;
        private static string projectID = "", docID = "", userID = "";
        private static int srcLangID, tarLangID;
        private static List<MatchSentRec> matches = new List<MatchSentRec>();
        private static IntPtr lastRec = IntPtr.Zero;

        public static int CreateMatchSentObj()
        {
            return ++objects;
        }

        public static int FreeMatchSentObj()
        {
            if (objects > 0 && --objects == 0)
            {
                if (db != null)
                    db.Dispose();
                db = null;
                matches.Clear();
                Marshal.FreeHGlobal(lastRec);
                lastRec = IntPtr.Zero;
            }
            return 1;
        }

        /// <summary>
        /// Opens the sentence library (created from the schema when the file does not exist); the driver and
        /// the index file of the native engine are not needed here.
        /// </summary>
        public static int OpenDB(ref object DriverDll, ref object SentenceLibFileName, ref object SentenceIdxFileName)
        {
            try
            {
                string file = EngineText.NativePath(Convert.ToString(SentenceLibFileName));
                string schema = null;
                if (!File.Exists(file))
                {
                    schema = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(MatchSentenceDll).Assembly.Location), "Data", "wstdb.sql"));
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
                }
                if (db != null)
                    db.Dispose();
                db = new SQLiteConnection("Data Source=" + file);
                db.Open();
                if (schema != null)
                    Command(schema).ExecuteNonQuery();
                return 1;
            }
            catch (Exception)
            {
                db = null;
                return 0;
            }
        }

        public static int SetInfo(ref object ProjectID, ref object DocID, ref object AddUserID, int SrcLanguageID, int TarLanguageID)
        {
            projectID = Convert.ToString(ProjectID);
            docID = Convert.ToString(DocID);
            userID = Convert.ToString(AddUserID);
            srcLangID = SrcLanguageID;
            tarLangID = TarLanguageID;
            return 1;
        }

        /// <summary>
        /// Stores the pair of the record (a MatchSentRec in unmanaged memory); the same pair again only renews
        /// its fields. Empty fields of the record take the values given to SetInfo.
        /// </summary>
        public static int AppendSentence(IntPtr pRec)
        {
            MatchSentRec rec = (MatchSentRec)Marshal.PtrToStructure(pRec, typeof(MatchSentRec));
            string src = Text(rec.Src), tar = Text(rec.Tar);
            if (db == null || src.Length == 0)
                return 0;
            Command("insert into sentence(SSID,ProjectID,DocID,AddUserID,SrcLangID,TarLangID,Src,Tar,Modify,TMType,AddTime) "
                + "values(@ssid,@prj,@doc,@user,@srcLang,@tarLang,@src,@tar,@modify,@tmType,@time) "
                + "on conflict(SrcLangID,TarLangID,Src,Tar) do update set SSID=excluded.SSID,ProjectID=excluded.ProjectID,"
                + "DocID=excluded.DocID,AddUserID=excluded.AddUserID,Modify=excluded.Modify,TMType=excluded.TMType,AddTime=excluded.AddTime",
                "@ssid", rec.SSID, "@prj", Or(Text(rec.ProjectID), projectID), "@doc", Or(Text(rec.DocID), docID),
                "@user", Or(Text(rec.UserID), userID), "@srcLang", rec.SrcLangID != 0 ? rec.SrcLangID : srcLangID,
                "@tarLang", rec.TarLangID != 0 ? rec.TarLangID : tarLangID, "@src", Encoding.UTF8.GetBytes(src),
                "@tar", Encoding.UTF8.GetBytes(tar), "@modify", rec.Modify, "@tmType", Text(rec.TMType),
                "@time", (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ExecuteNonQuery();
            return 1;
        }

        /// <summary>
        /// Finds the sentences of the language pair whose similarity to aSrc is at least aMinMatchRate percent,
        /// best first, at most aMaxReturn of them; they are then read with GetSentArrByIndex(Ex).
        /// </summary>
        public static int GetMatchSentence(ref object aSrc, int aMinMatchRate, int aMaxReturn)
        {
            matches.Clear();
            List<string> source = Tokens(Convert.ToString(aSrc));
            if (db == null || source.Count == 0)
                return 0;
            double minRate = aMinMatchRate / 100.0;
            using (SQLiteDataReader reader = Command("select LSID,SSID,ProjectID,DocID,AddUserID,Src,Tar,Modify,TMType from sentence "
                + "where SrcLangID=@srcLang and TarLangID=@tarLang", "@srcLang", srcLangID, "@tarLang", tarLangID).ExecuteReader())
            {
                while (reader.Read())
                {
                    string src = Encoding.UTF8.GetString((byte[])reader["Src"]);
                    List<string> tokens = Tokens(src);
                    int longer = Math.Max(source.Count, tokens.Count);
                    if ((double)Math.Min(source.Count, tokens.Count) / longer < minRate)
                        continue;
                    double rate = 1 - (double)Distance(source, tokens) / longer;
                    if (rate < minRate)
                        continue;
                    MatchSentRec rec = new MatchSentRec();
                    rec.LSID = Convert.ToInt32(reader["LSID"]);
                    rec.SSID = Convert.ToInt32(reader["SSID"]);
                    rec.ProjectID = Bytes(reader["ProjectID"].ToString(), 128);
                    rec.DocID = Bytes(reader["DocID"].ToString(), 256);
                    rec.UserID = Bytes(reader["AddUserID"].ToString(), 128);
                    rec.Src = Bytes(src, 4096);
                    rec.Tar = Bytes(Encoding.UTF8.GetString((byte[])reader["Tar"]), 4096);
                    rec.SrcLangID = srcLangID;
                    rec.TarLangID = tarLangID;
                    rec.Modify = Convert.ToInt32(reader["Modify"]);
                    rec.TMType = Bytes(reader["TMType"].ToString(), 32);
                    rec.MatchRate = rate;
                    matches.Add(rec);
                }
            }
            matches.Sort(delegate(MatchSentRec a, MatchSentRec b)
            {
                return a.MatchRate != b.MatchRate ? b.MatchRate.CompareTo(a.MatchRate) : b.LSID.CompareTo(a.LSID);
            });
            if (aMaxReturn > 0 && matches.Count > aMaxReturn)
                matches.RemoveRange(aMaxReturn, matches.Count - aMaxReturn);
            return matches.Count;
        }

        /// <summary>
        /// The found sentence iIndex in unmanaged memory that stays valid until the next call.
        /// </summary>
        public static int GetSentArrByIndex(int iIndex, out IntPtr pRec)
        {
            pRec = IntPtr.Zero;
            if (iIndex < 0 || iIndex >= matches.Count)
                return 0;
            Marshal.FreeHGlobal(lastRec);
            lastRec = pRec = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MatchSentRec)));
            Marshal.StructureToPtr(matches[iIndex], pRec, false);
            return 1;
        }

        public static int GetSentArrByIndexEx(int iIndex, ref MatchSentRec pRec)
        {
            if (iIndex < 0 || iIndex >= matches.Count)
                return 0;
            pRec = matches[iIndex];
            return 1;
        }

        /// <summary>
        /// Comma-separated LSIDs (newest first, at most MaxResult) of the sentences of the language pair whose
        /// source or target contains sWords.
        /// </summary>
        public static void SearchWordInSentence(int MaxResult, ref object sWords, ref object sIDList)
        {
            List<string> ids = new List<string>();
            string word = Convert.ToString(sWords).Trim();
            if (db != null && word.Length > 0)
            {
                using (SQLiteDataReader reader = Command("select LSID,Src,Tar from sentence where SrcLangID=@srcLang and TarLangID=@tarLang order by LSID desc",
                    "@srcLang", srcLangID, "@tarLang", tarLangID).ExecuteReader())
                {
                    while ((MaxResult <= 0 || ids.Count < MaxResult) && reader.Read())
                    {
                        if (EngineText.IndexOfWord(Encoding.UTF8.GetString((byte[])reader["Src"]), word) >= 0
                            || EngineText.IndexOfWord(Encoding.UTF8.GetString((byte[])reader["Tar"]), word) >= 0)
                            ids.Add(reader["LSID"].ToString());
                    }
                }
            }
            sIDList = string.Join(",", ids.ToArray());
        }

        private static SQLiteCommand Command(string sql, params object[] namesAndValues)
        {
            SQLiteCommand cmd = new SQLiteCommand(sql, db);
            for (int i = 0; i < namesAndValues.Length; i += 2)
                cmd.Parameters.AddWithValue((string)namesAndValues[i], namesAndValues[i + 1]);
            return cmd;
        }

        private static string Or(string value, string otherwise)
        {
            return value.Length > 0 ? value : otherwise;
        }

        /// <summary>
        /// UTF-8 text of a 0-padded field, up to the first 0.
        /// </summary>
        private static string Text(byte[] field)
        {
            if (field == null)
                return "";
            int length = Array.IndexOf(field, (byte)0);
            return Encoding.UTF8.GetString(field, 0, length < 0 ? field.Length : length);
        }

        /// <summary>
        /// A 0-padded field of size bytes holding the UTF-8 text, cut at a character so that a 0 ends it.
        /// </summary>
        private static byte[] Bytes(string text, int size)
        {
            byte[] field = new byte[size];
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            int length = Math.Min(bytes.Length, size - 1);
            while (length < bytes.Length && length > 0 && (bytes[length] & 0xC0) == 0x80)
                length--;
            Array.Copy(bytes, field, length);
            return field;
        }

        /// <summary>
        /// Words, single CJK characters and single punctuation marks; white space separates and is dropped.
        /// </summary>
        private static List<string> Tokens(string text)
        {
            List<string> tokens = new List<string>();
            for (int i = 0; i < text.Length; )
            {
                int j = i + 1;
                if (EngineText.IsWordChar(text[i]))
                {
                    while (j < text.Length && EngineText.IsWordChar(text[j]))
                        j++;
                }
                if (!char.IsWhiteSpace(text[i]))
                    tokens.Add(text.Substring(i, j - i));
                i = j;
            }
            return tokens;
        }

        private static int Distance(List<string> a, List<string> b)
        {
            int[] row = new int[b.Count + 1];
            for (int j = 0; j <= b.Count; j++)
                row[j] = j;
            for (int i = 1; i <= a.Count; i++)
            {
                int diagonal = row[0];
                row[0] = i;
                for (int j = 1; j <= b.Count; j++)
                {
                    int above = row[j];
                    row[j] = Math.Min(Math.Min(row[j] + 1, row[j - 1] + 1), diagonal + (a[i - 1] == b[j - 1] ? 0 : 1));
                    diagonal = above;
                }
            }
            return row[b.Count];
        }
    }
}
