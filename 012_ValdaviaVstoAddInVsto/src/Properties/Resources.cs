/*
 * Exposes the images, icons and one string embedded in this assembly as static typed properties,
 * so callers write Resources.logo instead of passing a string key to a ResourceManager. Every
 * property getter goes through the shared ResourceManager property. That property builds one
 * manager over the base name "Valdavia.VstoAddIn.Vsto.Properties.Resources" on first use and hands
 * back the same instance afterwards. Every lookup also passes the shared Culture value, so setting
 * Culture once changes which localized variant all later getters return. Bitmap and Icon getters
 * cast the fetched object to their declared type, and the single string getter uses GetString.
 */
namespace Valdavia.VstoAddIn.Vsto.Properties {
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        /// <summary>
        /// Holds the lazily built manager. It stays null until the ResourceManager getter first
        /// runs, and from then on every property in the class reuses the instance stored here.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// The culture passed to every GetObject and GetString call below. It is null by default,
        /// and a null culture makes ResourceManager use the current thread's CurrentUICulture, so
        /// lookups follow the UI language unless Culture is assigned.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The constructor is empty because every member of the class is static and an instance
        /// would carry no state. Making it internal stops code in other assemblies from
        /// constructing one. The attribute only suppresses an analysis warning that nothing calls
        /// this constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        /// <summary>
        /// Hides the member from ordinary IntelliSense lists. It stays public and callable, so code
        /// can still use the manager directly, for example to fetch an entry that has no typed
        /// property here.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            // Lazy initialization: the first read creates the manager and caches it in
            // resourceMan, and later reads skip the branch. Every typed property below calls this
            // getter on each access, so the cost of building the manager is paid only on the first
            // access.
            get {
                // The null check is the only guard on creation, so the field is filled at most
                // once along any single call path. After that the cached manager is reused for
                // every key.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must equal the manifest name of the embedded .resources data,
                    // which is the namespace plus the class name. If that name changes without
                    // this string, construction still succeeds, but the first GetObject or
                    // GetString throws MissingManifestResourceException. The assembly argument
                    // tells the manager where the neutral resources live and where to probe for
                    // satellite assemblies.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Valdavia.VstoAddIn.Vsto.Properties.Resources", typeof(Resources).Assembly);
                    // The cache is filled only inside the null branch. Every subsequent property
                    // read therefore shares this one manager and whatever resource sets it has
                    // already loaded.
                    resourceMan = temp;
                }
                // From the first call onward this returns a non-null manager, so the typed getters
                // below never test it for null themselves.
                return resourceMan;
            }
        }

        /// <summary>
        /// Culture overrides the UI culture for every lookup in the class. It is static state
        /// shared by the whole process, so a value set by one caller affects all later property
        /// reads made anywhere, on any thread.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                // Returns exactly the last assigned value. Null means no override has been set and
                // the current UI culture decides the lookup.
                return resourceCulture;
            }
            set {
                // The setter does no validation. Assigning null restores the CurrentUICulture
                // behaviour. Assigning a culture with no satellite resources makes each lookup
                // fall back through parent cultures to the neutral resources in this assembly.
                // Images returned before the change are not affected; only later getter calls see
                // the new culture.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap abby16 {
            // Every Bitmap getter follows the same two steps: fetch the entry by key with the
            // current Culture, then cast it. The key "abby16" must match the resx entry name
            // exactly, because ResourceManager compares names case-sensitively unless IgnoreCase
            // is set, and nothing here sets it.
            get {
                // GetObject returns null when no culture in the fallback chain, neutral resources
                // included, holds this key. The cast on the next line then yields null instead of
                // throwing, so a missing entry shows up only as a null image at the caller.
                object obj = ResourceManager.GetObject("abby16", resourceCulture);
                // This is an explicit cast, not "as". If the entry holds a different type, such as
                // an Icon, the read throws InvalidCastException at the point of access instead of
                // returning null.
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap abby32 {
            // abby32 is its own resx entry. Neither size is produced from the other here; each
            // numeric suffix is simply part of a separate key.
            get {
                object obj = ResourceManager.GetObject("abby32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap bg_btn {
            // bg_btn uses the same fetch-then-cast path. Each read performs a fresh GetObject
            // call, so code that reads the property repeatedly, for example in a paint handler,
            // repeats the lookup each time unless it keeps the result in a field.
            get {
                object obj = ResourceManager.GetObject("bg_btn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap bg_panel {
            get {
                // bg_panel and bg_panel2 are unrelated keys; the trailing digit belongs to the key
                // string and is not an index into a list.
                object obj = ResourceManager.GetObject("bg_panel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap bg_panel2 {
            get {
                // A typo in this literal would not break the build; it would only surface at run
                // time as a null result from this property.
                object obj = ResourceManager.GetObject("bg_panel2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap BgTitle {
            get {
                // "BgTitle" uses a different casing style from "bg_btn" and "bg_panel". Because
                // matching is case-sensitive, each key has to be copied exactly as written here,
                // not normalized.
                object obj = ResourceManager.GetObject("BgTitle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Btn_不置前 {
            get {
                // The key contains non-ASCII characters, and both the C# identifier and the string
                // literal use them unchanged. Renaming the resx entry therefore means editing the
                // property name and the literal together.
                object obj = ResourceManager.GetObject("Btn_不置前", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Btn_置前 {
            get {
                // Btn_置前 and Btn_不置前 are two independent entries. Picking between them is left to
                // whatever code reads these properties.
                object obj = ResourceManager.GetObject("Btn_置前", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap BtnFocus {
            get {
                // BtnFocus and BtnNormal are separate lookups. Code that swaps them on every mouse
                // event performs one GetObject call per swap.
                object obj = ResourceManager.GetObject("BtnFocus", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap BtnNormal {
            get {
                // Same pattern as BtnFocus, with the key "BtnNormal"; the two entries have no link
                // inside this class.
                object obj = ResourceManager.GetObject("BtnNormal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap ChangeFontSize {
            get {
                // The key "ChangeFontSize" is looked up with the same Culture as every other
                // entry, so a satellite assembly can replace it per language without any change
                // here.
                object obj = ResourceManager.GetObject("ChangeFontSize", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap checklou {
            get {
                // "checklou" has no numeric suffix and is a distinct entry from "checklou16".
                // Reading one never returns the other.
                object obj = ResourceManager.GetObject("checklou", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap checklou16 {
            get {
                // checklou16 is the base of a three-entry group: plain, "_gray" and "_mask". All
                // three are stored and fetched independently.
                object obj = ResourceManager.GetObject("checklou16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap checklou16_gray {
            get {
                // The "_gray" suffix here is lowercase. Later keys such as "undo16_Gray" use an
                // uppercase G, and since matching is case-sensitive, each literal must keep its
                // own spelling.
                object obj = ResourceManager.GetObject("checklou16_gray", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap checklou16_mask {
            get {
                // "checklou16_mask" uses a lowercase "_mask". Writing "_Mask" here would return
                // null, because the manager compares names by exact case.
                object obj = ResourceManager.GetObject("checklou16_mask", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap checkNum16 {
            get {
                // checkNum16 starts a plain/gray/mask group like checklou16. Nothing in this class
                // combines a base image with its mask; that is left to the caller.
                object obj = ResourceManager.GetObject("checkNum16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap checkNum16_gray {
            get {
                // The lookup path is identical to the other gray entries. Only the key string
                // decides which bitmap comes back.
                object obj = ResourceManager.GetObject("checkNum16_gray", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap checkNum16_mask {
            get {
                // A lowercase "_mask" suffix, matching the checklou16 group but not the undo16
                // group further down.
                object obj = ResourceManager.GetObject("checkNum16_mask", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap checkNum32 {
            get {
                // checkNum32 has no gray or mask companion here; only the plain image is exposed
                // under this suffix.
                object obj = ResourceManager.GetObject("checkNum32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap close5 {
            get {
                // The digit in "close5" is part of the key; no other "close" entries exist in this
                // class.
                object obj = ResourceManager.GetObject("close5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap CloseFocus {
            get {
                // CloseFocus and CloseNormal mirror the BtnFocus and BtnNormal pair: two separate
                // keys read through the same manager.
                object obj = ResourceManager.GetObject("CloseFocus", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap CloseNormal {
            get {
                // If the entry under this key is not a Bitmap, the cast on the next line throws
                // rather than returning null.
                object obj = ResourceManager.GetObject("CloseNormal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap CopyText {
            get {
                // The CopyText entry is fetched with the shared Culture like every other image, so
                // a localized satellite can supply a different image.
                object obj = ResourceManager.GetObject("CopyText", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap DefaultFocus {
            get {
                // DefaultFocus and DefaultNormal form another focus/normal pair of independent
                // entries.
                object obj = ResourceManager.GetObject("DefaultFocus", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap DefaultNormal {
            get {
                // Same as DefaultFocus, with the key "DefaultNormal".
                object obj = ResourceManager.GetObject("DefaultNormal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap delete {
            get {
                // "delete" is not a reserved word in C#, so the property needs no @ prefix and its
                // name matches the key literally.
                object obj = ResourceManager.GetObject("delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap elp {
            get {
                // "elp" and "Elp任务16" differ in case and suffix. Under case-sensitive matching
                // they cannot collide.
                object obj = ResourceManager.GetObject("elp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Elp任务16 {
            get {
                // The key mixes ASCII and non-ASCII characters and is used exactly as written; the
                // same string appears again with the Gray and Mask prefixes.
                object obj = ResourceManager.GetObject("Elp任务16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Error {
            get {
                // The property name Error matches its key. Inside this class it only returns a
                // bitmap.
                object obj = ResourceManager.GetObject("Error", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap ExportFile {
            get {
                // ExportFile uses the standard fetch-then-cast path, and a missing entry yields
                // null.
                object obj = ResourceManager.GetObject("ExportFile", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap gb渐变 {
            get {
                // This key also mixes ASCII and non-ASCII characters, and the literal has to stay
                // byte-for-byte equal to the resx entry name.
                object obj = ResourceManager.GetObject("gb渐变", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Grayabby16 {
            get {
                // The "Gray" prefix marks a separate stored entry. No grayscale conversion happens
                // here; each Gray* property only returns what the resx holds.
                object obj = ResourceManager.GetObject("Grayabby16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap GrayElp任务16 {
            get {
                // GrayElp任务16 pairs with Elp任务16 and MaskElp任务16 by naming only; each of the three
                // reads its own key.
                object obj = ResourceManager.GetObject("GrayElp任务16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap GrayMifExport16 {
            get {
                // The Gray export and import entries for Mif and Xml follow the same layout: one
                // key per image.
                object obj = ResourceManager.GetObject("GrayMifExport16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap GrayMifImport16 {
            get {
                // Same path as GrayMifExport16, with the import key.
                object obj = ResourceManager.GetObject("GrayMifImport16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap GrayTCloud信息窗口16 {
            get {
                // The key contains "TCloud" followed by non-ASCII text. It is kept exactly, since
                // the manager does no normalization on names.
                object obj = ResourceManager.GetObject("GrayTCloud信息窗口16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap GrayXmlExport16 {
            get {
                // GrayXmlExport16 and GrayXmlImport16 are independent entries; a missing one
                // yields null without affecting the other.
                object obj = ResourceManager.GetObject("GrayXmlExport16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap GrayXmlImport16 {
            get {
                // Same path as the Gray export entry, with the import key.
                object obj = ResourceManager.GetObject("GrayXmlImport16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Gray低级错误检查16 {
            get {
                // Gray-prefixed keys with non-ASCII names continue from here. Each is fetched
                // under the current Culture and cast to Bitmap.
                object obj = ResourceManager.GetObject("Gray低级错误检查16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Gray信息发布 {
            get {
                // Gray信息发布 has no numeric suffix, unlike most neighbouring Gray entries. The
                // suffix is part of the key, so none is implied.
                object obj = ResourceManager.GetObject("Gray信息发布", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Gray停止翻译16 {
            get {
                // The same lookup steps apply. Only the literal key changes.
                object obj = ResourceManager.GetObject("Gray停止翻译16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Gray关于TCloud {
            get {
                // Gray关于TCloud likewise has no numeric suffix in its key.
                object obj = ResourceManager.GetObject("Gray关于TCloud", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Gray删除批注16 {
            get {
                // A Gray entry with the "16" suffix; same path as the others.
                object obj = ResourceManager.GetObject("Gray删除批注16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Gray审校查找替换 {
            get {
                // No numeric suffix in this key; the literal is copied unchanged from the resx
                // entry.
                object obj = ResourceManager.GetObject("Gray审校查找替换", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Gray导出译后稿16 {
            get {
                // A Gray entry with the "16" suffix; the next several properties follow the same
                // pattern.
                object obj = ResourceManager.GetObject("Gray导出译后稿16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Gray帮助信息 {
            get {
                // A missing entry here returns null through the cast rather than raising an error.
                object obj = ResourceManager.GetObject("Gray帮助信息", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Gray意见反馈 {
            get {
                // Same path; the key has no numeric suffix.
                object obj = ResourceManager.GetObject("Gray意见反馈", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Gray批注术语16 {
            get {
                // Gray批注术语16 mirrors the plain and Mask entries of the same stem; all three are
                // separate resources.
                object obj = ResourceManager.GetObject("Gray批注术语16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Gray批量替换16 {
            get {
                // The "16" suffix appears here. The plain 批量替换 entry further down exists both with
                // and without it.
                object obj = ResourceManager.GetObject("Gray批量替换16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Gray提交审订语料 {
            get {
                // No suffix in this key, matching the plain 提交审订语料 entry.
                object obj = ResourceManager.GetObject("Gray提交审订语料", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Gray提交语料16 {
            get {
                // Same fetch-then-cast path; the key carries the "16" suffix.
                object obj = ResourceManager.GetObject("Gray提交语料16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Gray查看译文16 {
            get {
                // Gray查看译文16 follows the same pattern as its neighbours.
                object obj = ResourceManager.GetObject("Gray查看译文16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Gray查看项目术语16 {
            get {
                // Same path as the surrounding Gray entries.
                object obj = ResourceManager.GetObject("Gray查看项目术语16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Gray查看项目质疑16 {
            get {
                // Only the literal key differs from the surrounding getters.
                object obj = ResourceManager.GetObject("Gray查看项目质疑16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Gray添加术语16 {
            get {
                // Same path as the surrounding Gray entries.
                object obj = ResourceManager.GetObject("Gray添加术语16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Gray清除原文16 {
            get {
                // Same path as the surrounding Gray entries.
                object obj = ResourceManager.GetObject("Gray清除原文16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Gray翻译助理16 {
            get {
                // Gray翻译助理16 is a Bitmap entry, while 翻译助理 further down is an Icon. The stems
                // match, but the keys and the stored types differ.
                object obj = ResourceManager.GetObject("Gray翻译助理16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Gray自动翻译16 {
            get {
                // Same path as the surrounding Gray entries.
                object obj = ResourceManager.GetObject("Gray自动翻译16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Gray语料管理16 {
            get {
                // Same path as the surrounding Gray entries.
                object obj = ResourceManager.GetObject("Gray语料管理16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Gray辅助翻译16 {
            get {
                // Same path as the surrounding Gray entries.
                object obj = ResourceManager.GetObject("Gray辅助翻译16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Gray选项设置16 {
            get {
                // Same path as the surrounding Gray entries.
                object obj = ResourceManager.GetObject("Gray选项设置16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Gray预览机器译文16 {
            get {
                // The last of the Gray-prefixed entries in the listing, read the same way as the
                // others.
                object obj = ResourceManager.GetObject("Gray预览机器译文16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap group_key {
            get {
                // group_key uses an underscore-separated lowercase key. It is fetched and cast
                // like every other bitmap.
                object obj = ResourceManager.GetObject("group_key", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap info {
            get {
                // The key "info" is a plain lowercase name read through the shared Culture.
                object obj = ResourceManager.GetObject("info", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Icon 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Icon i信息发布 {
            get {
                // Icon getters differ from the Bitmap ones only in the cast. If the stored entry
                // is a Bitmap, this cast throws InvalidCastException, so the declared type must
                // match what the resx stores.
                object obj = ResourceManager.GetObject("i信息发布", resourceCulture);
                // Casting to System.Drawing.Icon: a missing key still yields null, because casting
                // null to a reference type succeeds.
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Icon 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Icon i信息发布1 {
            get {
                // i信息发布1 is a separate Icon entry from i信息发布. The trailing "1" belongs to the key
                // and does not select a frame or size inside the icon.
                object obj = ResourceManager.GetObject("i信息发布1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Icon 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Icon i关于TCloud {
            get {
                // Same Icon path: GetObject with the shared Culture, then a cast to Icon.
                object obj = ResourceManager.GetObject("i关于TCloud", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Icon 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Icon i关于TCloud1 {
            get {
                // The suffixed entry, stored separately from i关于TCloud.
                object obj = ResourceManager.GetObject("i关于TCloud1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Icon 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Icon i导出译后稿 {
            get {
                // Icon entries come in base and "1"-suffixed pairs; each pair member is its own
                // resource.
                object obj = ResourceManager.GetObject("i导出译后稿", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Icon 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Icon i导出译后稿1 {
            get {
                // Same Icon path, with the suffixed key.
                object obj = ResourceManager.GetObject("i导出译后稿1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Icon 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Icon i意见反馈 {
            get {
                // Same Icon path; a wrong stored type here fails at the cast.
                object obj = ResourceManager.GetObject("i意见反馈", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Icon 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Icon i意见反馈1 {
            get {
                // Same Icon path, with the suffixed key.
                object obj = ResourceManager.GetObject("i意见反馈1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Icon 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Icon i批注术语 {
            get {
                // Same Icon path for this base key.
                object obj = ResourceManager.GetObject("i批注术语", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Icon 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Icon i批注术语1 {
            get {
                // Same Icon path, with the suffixed key.
                object obj = ResourceManager.GetObject("i批注术语1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Icon 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Icon i添加术语 {
            get {
                // Same Icon path for this base key.
                object obj = ResourceManager.GetObject("i添加术语", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Icon 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Icon i添加术语1 {
            get {
                // Same Icon path, with the suffixed key.
                object obj = ResourceManager.GetObject("i添加术语1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Icon 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Icon i翻译助理 {
            get {
                // i翻译助理 is an Icon, while 翻译助理16 and 翻译助理32 further down are Bitmaps. Callers need
                // the property whose type fits the API they pass it to.
                object obj = ResourceManager.GetObject("i翻译助理", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Icon 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Icon i翻译助理1 {
            get {
                // Same Icon path, with the suffixed key.
                object obj = ResourceManager.GetObject("i翻译助理1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Icon 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Icon i选项设置 {
            get {
                // Same Icon path for this base key.
                object obj = ResourceManager.GetObject("i选项设置", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Icon 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Icon i选项设置1 {
            get {
                // The last of the i-prefixed Icon entries, read like the others.
                object obj = ResourceManager.GetObject("i选项设置1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Kombine_toolbar_022 {
            get {
                // Bitmap path again. The key includes an underscore and a zero-padded number,
                // copied verbatim from the resx.
                object obj = ResourceManager.GetObject("Kombine_toolbar_022", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap logo {
            get {
                // logo is read on every access like any other entry. The property returns whatever
                // GetObject yields, and it creates no bitmap itself.
                object obj = ResourceManager.GetObject("logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Maskabby16 {
            get {
                // The "Mask" prefix marks another independently stored entry, parallel to the Gray
                // series above. Nothing here derives a mask from the colour image.
                object obj = ResourceManager.GetObject("Maskabby16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap MaskElp任务16 {
            get {
                // MaskElp任务16 completes the plain/Gray/Mask trio for this stem; each member is
                // looked up by its own key.
                object obj = ResourceManager.GetObject("MaskElp任务16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap MaskMifExport16 {
            get {
                // The Mask export and import entries for Mif and Xml mirror their Gray
                // counterparts one for one.
                object obj = ResourceManager.GetObject("MaskMifExport16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap MaskMifImport16 {
            get {
                // Same path as MaskMifExport16, with the import key.
                object obj = ResourceManager.GetObject("MaskMifImport16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap MaskTCloud信息窗口16 {
            get {
                // Same fetch-then-cast path; the key keeps the mixed ASCII and non-ASCII spelling.
                object obj = ResourceManager.GetObject("MaskTCloud信息窗口16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap MaskXmlExport16 {
            get {
                // Same path as the other Mask export entries.
                object obj = ResourceManager.GetObject("MaskXmlExport16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap MaskXmlImport16 {
            get {
                // Same path as the other Mask import entries.
                object obj = ResourceManager.GetObject("MaskXmlImport16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Mask低级错误检查16 {
            get {
                // Mask-prefixed keys with non-ASCII names continue from here, each matching a Gray
                // entry of the same stem.
                object obj = ResourceManager.GetObject("Mask低级错误检查16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Mask信息发布 {
            get {
                // No numeric suffix here, matching Gray信息发布.
                object obj = ResourceManager.GetObject("Mask信息发布", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Mask停止翻译16 {
            get {
                // Same path as the surrounding Mask entries.
                object obj = ResourceManager.GetObject("Mask停止翻译16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Mask关于TCloud {
            get {
                // No numeric suffix here, matching Gray关于TCloud.
                object obj = ResourceManager.GetObject("Mask关于TCloud", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Mask删除批注16 {
            get {
                // Same path as the surrounding Mask entries.
                object obj = ResourceManager.GetObject("Mask删除批注16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Mask审校查找替换 {
            get {
                // No numeric suffix here, matching Gray审校查找替换.
                object obj = ResourceManager.GetObject("Mask审校查找替换", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Mask导出译后稿16 {
            get {
                // Same path as the surrounding Mask entries.
                object obj = ResourceManager.GetObject("Mask导出译后稿16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Mask帮助信息 {
            get {
                // Same path as the surrounding Mask entries.
                object obj = ResourceManager.GetObject("Mask帮助信息", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Mask意见反馈 {
            get {
                // Same path as the surrounding Mask entries.
                object obj = ResourceManager.GetObject("Mask意见反馈", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Mask批注术语16 {
            get {
                // Same path as the surrounding Mask entries.
                object obj = ResourceManager.GetObject("Mask批注术语16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Mask批量替换16 {
            get {
                // Same path as the surrounding Mask entries.
                object obj = ResourceManager.GetObject("Mask批量替换16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Mask提交审订语料 {
            get {
                // Same path as the surrounding Mask entries.
                object obj = ResourceManager.GetObject("Mask提交审订语料", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Mask提交语料16 {
            get {
                // Same path as the surrounding Mask entries.
                object obj = ResourceManager.GetObject("Mask提交语料16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Mask查看译文16 {
            get {
                // Same path as the surrounding Mask entries.
                object obj = ResourceManager.GetObject("Mask查看译文16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Mask查看项目术语16 {
            get {
                // Same path as the surrounding Mask entries.
                object obj = ResourceManager.GetObject("Mask查看项目术语16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Mask查看项目质疑16 {
            get {
                // Same path as the surrounding Mask entries.
                object obj = ResourceManager.GetObject("Mask查看项目质疑16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Mask添加术语16 {
            get {
                // Same path as the surrounding Mask entries.
                object obj = ResourceManager.GetObject("Mask添加术语16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Mask清除原文16 {
            get {
                // Same path as the surrounding Mask entries.
                object obj = ResourceManager.GetObject("Mask清除原文16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Mask翻译助理16 {
            get {
                // Same path as the surrounding Mask entries.
                object obj = ResourceManager.GetObject("Mask翻译助理16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Mask自动翻译16 {
            get {
                // Same path as the surrounding Mask entries.
                object obj = ResourceManager.GetObject("Mask自动翻译16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Mask语料管理16 {
            get {
                // Same path as the surrounding Mask entries.
                object obj = ResourceManager.GetObject("Mask语料管理16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Mask辅助翻译16 {
            get {
                // Same path as the surrounding Mask entries.
                object obj = ResourceManager.GetObject("Mask辅助翻译16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Mask选项设置16 {
            get {
                // Same path as the surrounding Mask entries.
                object obj = ResourceManager.GetObject("Mask选项设置16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap Mask预览机器译文16 {
            get {
                // The last Mask entry, read through the same manager and Culture as all the
                // others.
                object obj = ResourceManager.GetObject("Mask预览机器译文16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap MaxFocus {
            get {
                // MaxFocus and MaxNormal form one more focus/normal pair of separate keys, like
                // the Close, Default and Btn pairs.
                object obj = ResourceManager.GetObject("MaxFocus", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap MaxNormal {
            get {
                // Same path as MaxFocus, with the key "MaxNormal".
                object obj = ResourceManager.GetObject("MaxNormal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap MifExport16 {
            get {
                // MifExport16 and MifExport32 are the plain entries behind the Gray and Mask Mif
                // export images. All four keys are independent.
                object obj = ResourceManager.GetObject("MifExport16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap MifExport32 {
            get {
                // Same path as MifExport16, with the "32" key.
                object obj = ResourceManager.GetObject("MifExport32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap MifImport16 {
            get {
                // The plain Mif import entries mirror the export ones.
                object obj = ResourceManager.GetObject("MifImport16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap MifImport32 {
            get {
                // Same path as MifImport16, with the "32" key.
                object obj = ResourceManager.GetObject("MifImport32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap MiniFocus {
            get {
                // MiniFocus and MiniNormal complete the focus/normal pairs; each state is its own
                // resource.
                object obj = ResourceManager.GetObject("MiniFocus", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap MiniNormal {
            get {
                // Same path as MiniFocus, with the key "MiniNormal".
                object obj = ResourceManager.GetObject("MiniNormal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap NavLeft2 {
            get {
                // NavLeft2 and NavRight2 carry a "2" suffix that is part of each key; no
                // unsuffixed Nav entries exist in this class.
                object obj = ResourceManager.GetObject("NavLeft2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap NavRight2 {
            get {
                // Same path as NavLeft2.
                object obj = ResourceManager.GetObject("NavRight2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap RecycleEmpty {
            get {
                // RecycleEmpty is fetched with the standard path, and a wrong stored type throws
                // at the cast.
                object obj = ResourceManager.GetObject("RecycleEmpty", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap ResizeWindow {
            get {
                // Same fetch-then-cast path.
                object obj = ResourceManager.GetObject("ResizeWindow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap search_doc {
            get {
                // search_doc uses underscore-lowercase naming; the literal must match the entry
                // exactly.
                object obj = ResourceManager.GetObject("search_doc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap SymbolsDelete {
            get {
                // Same fetch-then-cast path.
                object obj = ResourceManager.GetObject("SymbolsDelete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap tcat {
            get {
                // tcat is a Bitmap, while tcat1 and tcat2 below are Icons. The shared stem does
                // not mean a shared type, and moving a key between these getters would trade a
                // valid image for an InvalidCastException.
                object obj = ResourceManager.GetObject("tcat", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Icon 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Icon tcat1 {
            get {
                // Icon path for tcat1; a Bitmap stored under this key would fail the cast.
                object obj = ResourceManager.GetObject("tcat1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Icon 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Icon tcat2 {
            get {
                // Same Icon path as tcat1, for the key "tcat2".
                object obj = ResourceManager.GetObject("tcat2", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap tcat20Logo {
            get {
                // Back to a Bitmap, under the key "tcat20Logo".
                object obj = ResourceManager.GetObject("tcat20Logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap thesaurus_green24 {
            get {
                // The "24" suffix is part of the key; this class attaches no meaning to numeric
                // suffixes.
                object obj = ResourceManager.GetObject("thesaurus_green24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap undo {
            get {
                // undo, undo16 and undo32 are three separate entries; no size is chosen
                // automatically.
                object obj = ResourceManager.GetObject("undo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap undo16 {
            get {
                // undo16 heads a plain/gray/mask group like checklou16, but its suffixes are
                // capitalized.
                object obj = ResourceManager.GetObject("undo16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap undo16_Gray {
            get {
                // This key uses "_Gray" with an uppercase G, unlike "checklou16_gray". The two
                // spellings must stay as they are, or the lookup returns null.
                object obj = ResourceManager.GetObject("undo16_Gray", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap undo16_Mask {
            get {
                // This key uses "_Mask" with an uppercase M, unlike "checklou16_mask" and
                // "update16_mask".
                object obj = ResourceManager.GetObject("undo16_Mask", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap undo32 {
            get {
                // Same path as undo16, with the "32" key.
                object obj = ResourceManager.GetObject("undo32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap update16 {
            get {
                // update16 heads another plain/gray/mask group, with mixed suffix casing inside
                // the group.
                object obj = ResourceManager.GetObject("update16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap update16_Gray {
            get {
                // "update16_Gray" is capitalized, but its mask partner below is "update16_mask" in
                // lowercase. The key literals encode this exactly.
                object obj = ResourceManager.GetObject("update16_Gray", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap update16_mask {
            get {
                // Lowercase "_mask" here, even though the matching gray entry uses "_Gray".
                object obj = ResourceManager.GetObject("update16_mask", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap update32 {
            get {
                // Same path as update16, with the "32" key.
                object obj = ResourceManager.GetObject("update32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap warning {
            get {
                // warning is read through the same manager and Culture; the property name matches
                // the key.
                object obj = ResourceManager.GetObject("warning", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap XmlExport16 {
            get {
                // XmlExport16 and XmlExport32 are the plain entries behind the Gray and Mask Xml
                // export images.
                object obj = ResourceManager.GetObject("XmlExport16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap XmlExport32 {
            get {
                // Same path as XmlExport16, with the "32" key.
                object obj = ResourceManager.GetObject("XmlExport32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap XmlImport16 {
            get {
                // The plain Xml import entries mirror the export ones.
                object obj = ResourceManager.GetObject("XmlImport16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap XmlImport32 {
            get {
                // Same path as XmlImport16, with the "32" key.
                object obj = ResourceManager.GetObject("XmlImport32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 XMLSchema1 的本地化字符串。
        /// </summary>
        public static string XMLSchema1 {
            get {
                // The only string entry. GetString returns the whole stored text for the current
                // Culture, or null if the key is missing. It throws InvalidOperationException if
                // the entry exists but is not a string. Any parsing of the text is left to
                // callers.
                return ResourceManager.GetString("XMLSchema1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap yes {
            get {
                // The key "yes" is read through the standard Bitmap path.
                object obj = ResourceManager.GetObject("yes", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 低级错误检查16 {
            get {
                // The non-ASCII keys from here on follow the same base/"16"/"32" pattern as the
                // Gray and Mask series. Each size is a separate resource.
                object obj = ResourceManager.GetObject("低级错误检查16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 低级错误检查32 {
            get {
                // Same path as the "16" entry, with the "32" key.
                object obj = ResourceManager.GetObject("低级错误检查32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 侧边栏标题栏背景图 {
            get {
                // Fetched and cast like any other bitmap; the key is used exactly as written.
                object obj = ResourceManager.GetObject("侧边栏标题栏背景图", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 信息发布 {
            get {
                // The plain entry of the 信息发布 stem, stored separately from Gray信息发布, Mask信息发布 and
                // the Icon entry i信息发布.
                object obj = ResourceManager.GetObject("信息发布", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 信息发布32 {
            get {
                // Same path as 信息发布, with the "32" key.
                object obj = ResourceManager.GetObject("信息发布32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 停止翻译16 {
            get {
                // Same path as the other plain entries.
                object obj = ResourceManager.GetObject("停止翻译16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 关于TCloud {
            get {
                // Like 信息发布, this stem appears as a plain Bitmap, a "32" Bitmap, Gray and Mask
                // Bitmaps, and an Icon pair. Each is its own key.
                object obj = ResourceManager.GetObject("关于TCloud", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 关于TCloud32 {
            get {
                // Same path as 关于TCloud, with the "32" key.
                object obj = ResourceManager.GetObject("关于TCloud32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 删除批注16 {
            get {
                // Same path as the other plain entries.
                object obj = ResourceManager.GetObject("删除批注16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 删除批注32 {
            get {
                // Same path as the "16" entry, with the "32" key.
                object obj = ResourceManager.GetObject("删除批注32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 匹配句对比 {
            get {
                // Same fetch-then-cast path.
                object obj = ResourceManager.GetObject("匹配句对比", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 审校查找替换 {
            get {
                // Same fetch-then-cast path.
                object obj = ResourceManager.GetObject("审校查找替换", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 导出译后稿16 {
            get {
                // Same fetch-then-cast path.
                object obj = ResourceManager.GetObject("导出译后稿16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 帮助信息 {
            get {
                // 帮助信息 and 帮助信息1 are different entries; the "1" is part of the key.
                object obj = ResourceManager.GetObject("帮助信息", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 帮助信息1 {
            get {
                // Same path as 帮助信息, with the suffixed key.
                object obj = ResourceManager.GetObject("帮助信息1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 帮助信息32 {
            get {
                // Same path as 帮助信息, with the "32" key.
                object obj = ResourceManager.GetObject("帮助信息32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 引擎选项 {
            get {
                // Same fetch-then-cast path.
                object obj = ResourceManager.GetObject("引擎选项", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 意见反馈 {
            get {
                // Same fetch-then-cast path.
                object obj = ResourceManager.GetObject("意见反馈", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 意见反馈32 {
            get {
                // Same path as 意见反馈, with the "32" key.
                object obj = ResourceManager.GetObject("意见反馈32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 批注术语16 {
            get {
                // Same path as the other plain entries.
                object obj = ResourceManager.GetObject("批注术语16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 批注术语32 {
            get {
                // Same path as the "16" entry, with the "32" key.
                object obj = ResourceManager.GetObject("批注术语32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 批量替换 {
            get {
                // The unsuffixed and "16"-suffixed 批量替换 entries are separate keys.
                object obj = ResourceManager.GetObject("批量替换", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 批量替换16 {
            get {
                // Same path as 批量替换, with the "16" key.
                object obj = ResourceManager.GetObject("批量替换16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 提交审订语料 {
            get {
                // Same fetch-then-cast path.
                object obj = ResourceManager.GetObject("提交审订语料", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 提交语料 {
            get {
                // 提交语料 and 提交语料16 are independent entries.
                object obj = ResourceManager.GetObject("提交语料", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 提交语料16 {
            get {
                // Same path as 提交语料, with the "16" key.
                object obj = ResourceManager.GetObject("提交语料16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 最小化 {
            get {
                // Same fetch-then-cast path.
                object obj = ResourceManager.GetObject("最小化", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 查找 {
            get {
                // Same fetch-then-cast path.
                object obj = ResourceManager.GetObject("查找", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 查看译文16 {
            get {
                // Same path as the other plain entries.
                object obj = ResourceManager.GetObject("查看译文16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 查看译文32 {
            get {
                // Same path as the "16" entry, with the "32" key.
                object obj = ResourceManager.GetObject("查看译文32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 查看项目术语16 {
            get {
                // Same path as the other plain entries.
                object obj = ResourceManager.GetObject("查看项目术语16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 查看项目术语32 {
            get {
                // Same path as the "16" entry, with the "32" key.
                object obj = ResourceManager.GetObject("查看项目术语32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 查看项目质疑16 {
            get {
                // Same path as the other plain entries.
                object obj = ResourceManager.GetObject("查看项目质疑16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 查看项目质疑32 {
            get {
                // Same path as the "16" entry, with the "32" key.
                object obj = ResourceManager.GetObject("查看项目质疑32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 标题栏背景条 {
            get {
                // Same fetch-then-cast path.
                object obj = ResourceManager.GetObject("标题栏背景条", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 栏目头 {
            get {
                // Same fetch-then-cast path.
                object obj = ResourceManager.GetObject("栏目头", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 添加术语16 {
            get {
                // Same path as the other plain entries.
                object obj = ResourceManager.GetObject("添加术语16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 添加术语32 {
            get {
                // Same path as the "16" entry, with the "32" key.
                object obj = ResourceManager.GetObject("添加术语32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 清除原文16 {
            get {
                // Same path as the other plain entries.
                object obj = ResourceManager.GetObject("清除原文16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 清除原文32 {
            get {
                // Same path as the "16" entry, with the "32" key.
                object obj = ResourceManager.GetObject("清除原文32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Icon 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Icon 翻译助理 {
            get {
                // Unlike its "16" and "32" siblings, 翻译助理 is stored and cast as an Icon. Reading
                // it where a Bitmap is expected needs a conversion by the caller.
                object obj = ResourceManager.GetObject("翻译助理", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 翻译助理16 {
            get {
                // The Bitmap form of this stem. Its key differs from the Icon entry only by the
                // "16" suffix.
                object obj = ResourceManager.GetObject("翻译助理16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 翻译助理32 {
            get {
                // Same path as 翻译助理16, with the "32" key.
                object obj = ResourceManager.GetObject("翻译助理32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 自动翻译16 {
            get {
                // Same path as the other plain entries.
                object obj = ResourceManager.GetObject("自动翻译16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 自动翻译32 {
            get {
                // Same path as the "16" entry, with the "32" key.
                object obj = ResourceManager.GetObject("自动翻译32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 语料管理16 {
            get {
                // Same path as the other plain entries.
                object obj = ResourceManager.GetObject("语料管理16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 语料管理32 {
            get {
                // Same path as the "16" entry, with the "32" key.
                object obj = ResourceManager.GetObject("语料管理32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 语种互换 {
            get {
                // Same fetch-then-cast path.
                object obj = ResourceManager.GetObject("语种互换", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 质疑 {
            get {
                // Same fetch-then-cast path.
                object obj = ResourceManager.GetObject("质疑", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 辅助翻译16 {
            get {
                // Same path as the other plain entries.
                object obj = ResourceManager.GetObject("辅助翻译16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 辅助翻译32 {
            get {
                // Same path as the "16" entry, with the "32" key.
                object obj = ResourceManager.GetObject("辅助翻译32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 选项下拉 {
            get {
                // Same fetch-then-cast path.
                object obj = ResourceManager.GetObject("选项下拉", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 选项设置16 {
            get {
                // 选项设置16 and 选项设置32 are separate from 选项配置 below; the names are similar, but the
                // keys do not overlap.
                object obj = ResourceManager.GetObject("选项设置16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 选项设置32 {
            get {
                // Same path as 选项设置16, with the "32" key.
                object obj = ResourceManager.GetObject("选项设置32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 选项配置 {
            get {
                // Same fetch-then-cast path.
                object obj = ResourceManager.GetObject("选项配置", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 预览机器译文16 {
            get {
                // Same path as the other plain entries.
                object obj = ResourceManager.GetObject("预览机器译文16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        public static System.Drawing.Bitmap 预览机器译文32 {
            get {
                // The last property, read like every other Bitmap. A missing entry yields null and
                // a wrong stored type throws at the cast.
                object obj = ResourceManager.GetObject("预览机器译文32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
