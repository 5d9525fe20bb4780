// Stand-in for the storage of the TCloud/WTM server, the MiniWtm dictionary host and the E7 term service:
// its own JSON files in the data folder, written with seed data on first start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace TCloudServer
{
    public class User { public string Name; public string Password; public List<string> Friends = new List<string>(); }
    public class Session { public string Token; public string User; public string Kind; public string Cookie; public long Created; }
    public class Sentence { public int Id; public string Source; public string Target; public int SrcLan; public int TarLan; public string User; public long AddTime; public int Status; public string TmType; public string Project; }
    public class Term { public string Source; public string Target; public int SrcLan; public int TarLan; public string SpecialtyId; public string User; public string Level; public long AddTime; public int Status; }
    public class Specialty { public string Id; public string Name; }
    public class Specialties { public int Version; public List<Specialty> Specialtys; }
    public class Project { public string TaskId; public string Name; public string DocName; public string DocId; public int SrcLan; public int TarLan; public string SpecialtyId; public string User; public long Created; }
    public class E7Term { public int TermID; public string Source; public string Target; }
    public class E7Group { public string GroupID; public string GroupName; public string Owner; public int SrcLan; public int TarLan; public List<E7Term> Terms; }
    public class Count { public string Key; public int SrcLan; public int TarLan; public int Times; public long Last; }
    public class Feedback { public long Time; public string Text; }

    public class Store
    {
        private const int En = 1033, Zh = 2052;
        private readonly string _dir;
        public readonly List<User> Users;
        public readonly List<Session> Sessions;
        public readonly List<Sentence> Sentences;
        public readonly List<Term> Terms;
        public readonly Specialties Specialties;
        public readonly List<Project> Projects;
        public readonly List<E7Group> E7Groups;
        public readonly List<Count> Searches;
        public readonly List<Count> Visits;
        public readonly List<Feedback> Feedbacks;

        public Store(string dir)
        {
            _dir = dir;
            Directory.CreateDirectory(dir);
            Users = Load("users.json", () => new List<User> {
                new User { Name = "test", Password = "test", Friends = { "alice" } },
                new User { Name = "alice", Password = "alice", Friends = { "test" } },
                new User { Name = "reviewer", Password = "reviewer" } });
            Sessions = Load("sessions.json", () => new List<Session>());
            Sentences = Load("sentences.json", SeedSentences);
            Terms = Load("terms.json", SeedTerms);
            Specialties = Load("specialties.json", () => new Specialties { Version = 1, Specialtys = new List<Specialty> {
                new Specialty { Id = "1", Name = "通用" }, new Specialty { Id = "2", Name = "计算机" }, new Specialty { Id = "3", Name = "机械" },
                new Specialty { Id = "4", Name = "医学" }, new Specialty { Id = "5", Name = "法律" }, new Specialty { Id = "6", Name = "经济" } } });
            Projects = Load("projects.json", () => new List<Project>());
            E7Groups = Load("e7groups.json", () => new List<E7Group> {
                new E7Group { GroupID = "1", GroupName = "我的术语", Owner = "test", SrcLan = En, TarLan = Zh, Terms = new List<E7Term> {
                    new E7Term { TermID = 101, Source = "software", Target = "软件" }, new E7Term { TermID = 102, Source = "database", Target = "数据库" },
                    new E7Term { TermID = 103, Source = "user interface", Target = "用户界面" } } },
                new E7Group { GroupID = "2", GroupName = "机械术语", Owner = "alice", SrcLan = En, TarLan = Zh, Terms = new List<E7Term> {
                    new E7Term { TermID = 201, Source = "gear", Target = "齿轮" }, new E7Term { TermID = 202, Source = "bearing", Target = "轴承" },
                    new E7Term { TermID = 203, Source = "safety switch", Target = "安全开关" } } },
                new E7Group { GroupID = "3", GroupName = "常用词汇", Owner = "test", SrcLan = Zh, TarLan = En, Terms = new List<E7Term> {
                    new E7Term { TermID = 301, Source = "翻译", Target = "translation" } } } });
            Searches = Load("searchwords.json", () => new List<Count>());
            Visits = Load("visits.json", () => new List<Count>());
            Feedbacks = Load("feedback.json", () => new List<Feedback>());
        }

        public static long Now()
        {
            return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
        }

        public void Save(string file, object value)
        {
            File.WriteAllText(Path.Combine(_dir, file), JsonConvert.SerializeObject(value, Formatting.Indented), new UTF8Encoding(false));
        }

        private T Load<T>(string file, Func<T> seed)
        {
            string path = Path.Combine(_dir, file);
            if (File.Exists(path))
                return JsonConvert.DeserializeObject<T>(File.ReadAllText(path, Encoding.UTF8));
            T value = seed();
            Save(file, value);
            return value;
        }

        private static List<Sentence> SeedSentences()
        {
            string[] pairs = {
                "Press the power button to start the device.", "按下电源按钮启动设备。",
                "Press the power button to stop the device.", "按下电源按钮停止设备。",
                "Save the document before you close the window.", "关闭窗口前请保存文档。",
                "The translation memory stores every sentence pair.", "翻译记忆库保存每一个句对。",
                "Please check the terminology before delivery.", "交付前请检查术语。",
                "The machine is equipped with a safety switch.", "该机器配有安全开关。",
                "The patient should take the medicine twice a day.", "患者应每天服药两次。",
                "This agreement shall be governed by the laws of China.", "本协议受中国法律管辖。",
                "The software supports Word and Excel documents.", "该软件支持Word和Excel文档。",
                "欢迎使用翻译助手。", "Welcome to the translation assistant." };
            long now = Now();
            return Enumerable.Range(0, pairs.Length / 2).Select(i => new Sentence {
                Id = i + 1, Source = pairs[2 * i], Target = pairs[2 * i + 1], SrcLan = i < 9 ? En : Zh, TarLan = i < 9 ? Zh : En,
                User = i % 2 == 0 ? "test" : "alice", AddTime = now - 86400 * (10 - i), Status = 1, TmType = "0", Project = "" }).ToList();
        }

        private static List<Term> SeedTerms()
        {
            string[] rows = {
                "power button|电源按钮|3", "device|设备|1", "document|文档|2", "document|文件|1", "window|窗口|2",
                "translation memory|翻译记忆库|2", "sentence pair|句对|2", "terminology|术语|1", "safety switch|安全开关|3",
                "patient|患者|4", "medicine|药物|4", "medicine|医学|4", "agreement|协议|5", "software|软件|2" };
            long now = Now();
            return rows.Select(r => r.Split('|')).Select(f => new Term {
                Source = f[0], Target = f[1], SrcLan = En, TarLan = Zh, SpecialtyId = f[2], User = "test", Level = "1", AddTime = now - 86400, Status = 1 }).ToList();
        }
    }
}
