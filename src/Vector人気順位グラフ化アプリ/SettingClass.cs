/*
 * Keeps the app settings (a save flag, per-column index, name and visibility, and auto-close
 * timing) in an XML file beside the executable with the same base name, for example app.exe gives
 * app.xml. Load reads that file and falls back to defaults on any failure. Save writes only when
 * SaveXML is true. Serialize and Deserialize build the same XmlSerializer, with ColumnClass passed
 * as an extra known type, so the file format matches in both directions.
 */
namespace Vector人気順位グラフ化アプリ {
    /// <summary>
    /// 設定XMLの項目
    /// </summary>
    public class SettingClass {
        //---------------------------------------------------------
        // Plopertys
        //---------------------------------------------------------
        ///<summary> XMLファイルのアドレス </summary>
        public static string FilePath => System.IO.Path.ChangeExtension(System.Windows.Forms.Application.ExecutablePath, ".xml");
        ///<summary> XMLファイルへの保存可否 </summary>
        public bool SaveXML { get; set; }
        /// <summary> 列の設定 </summary>
        public SettingClass.MainClass Main { get; set; } = new SettingClass.MainClass();
        ///<summary>自動で閉じる設定</summary>
        public SettingClass.AutoClass Auto { get; set; } = new SettingClass.AutoClass();

        //---------------------------------------------------------
        // Methods
        //---------------------------------------------------------
        ///<summary>xmlファイルから、設定を読み込みます</summary>
        public static SettingClass Load() {
            // Any exception, such as a missing file or malformed XML, is caught here, so callers
            // always get a settings object.
            try {
                return Deserialize(FilePath);
            } catch {
                // The fallback has SaveXML false, so a later Save writes nothing until that flag
                // is set.
                return new SettingClass();
            }
        }
        ///<summary>xmlファイルへ、設定を保存します</summary>
        public static void Save(SettingClass setting) {
            if (setting.SaveXML) {
                // Write errors are swallowed, so a failed save leaves the previous file, if any,
                // without notifying the caller.
                try {
                    Serialize(FilePath, setting);
                } catch (System.Exception) { }
            }
        }

        //---------------------------------------------------------
        // ファイルの読み書き
        //---------------------------------------------------------
        ///<summary>シリアライズ（書き込み）</summary>
        public static void Serialize(string file, SettingClass setting) {
            var Types = new System.Type[] { typeof(SettingClass.MainClass.ColumnClass) };
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(SettingClass), Types);
            // The false argument overwrites the file instead of appending, and UTF8Encoding(false)
            // writes UTF-8 without a byte order mark.
            using (var sw = new System.IO.StreamWriter(file, false, new System.Text.UTF8Encoding(false))) {
                serializer.Serialize(sw, setting);
            }
        }
        ///<summary>デシリアライズ（読み込み）</summary>
        public static SettingClass Deserialize(string file) {
            var Types = new System.Type[] { typeof(SettingClass.MainClass.ColumnClass) };
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(SettingClass), Types);
            // Reads with the same BOM-less UTF-8 encoding that Serialize writes.
            using (var sr = new System.IO.StreamReader(file, new System.Text.UTF8Encoding(false))) {
                return serializer.Deserialize(sr) as SettingClass;
            }
        }

        /// <summary>
        /// メイン項目
        /// </summary>
        public class MainClass {
            ///<summary>列ごとの設定</summary>
            public System.Collections.Generic.List<ColumnClass> Columns { get; set; } = new System.Collections.Generic.List<ColumnClass>();
            /// <summary>
            /// 列に関する設定
            /// </summary>
            public class ColumnClass {
                /// <summary>列番号</summary>
                public int Index { get; set; }
                /// <summary>項目の名前</summary>
                public string Name { get; set; }
                /// <summary>項目を表示するかどうか</summary>
                public bool Visible { get; set; } = true;
                /// <summary>列の設定（初期値）</summary>
                public ColumnClass() {
                    // XmlSerializer needs this parameterless constructor to create each column
                    // while reading.
                    this.Index = 0;
                    this.Name = string.Empty;
                }
                /// <summary>列の設定（列番号を指定）</summary>
                /// <param name="index">列番号</param>
                /// <param name="name">カラムの名前</param>
                public ColumnClass(int index, string name) {
                    this.Index = index;
                    this.Name = name;
                }
            }
            /// <summary>指定した列番号の設定値を返します（無ければ新規作成します）</summary>
            public ColumnClass GetColumn(int index, string name) {
                // This is a linear scan that returns the first match, so if two entries share an
                // Index the later one is never returned.
                foreach (var col in Columns) {
                    if (col.Index == index) {
                        return col;
                    }
                }
                // The new column is not added to Columns, so changes to it are not saved unless
                // the caller adds it.
                return new ColumnClass(index, name);
            }
        }
        /// <summary>
        /// 自動で閉じる設定
        /// </summary>
        public class AutoClass {
            ///<summary>自動で閉じるかどうか</summary>
            public bool AutoClose { get; set; } = true;
            ///<summary>自動で閉じるまでの時間（秒）</summary>
            public float ElapsedSec { get; set; } = 3;
            ///<summary>自動で閉じるまでの時間（ミリ秒）</summary>
            public int ElapsedMilli => (int)(ElapsedSec * 1000);
        }
    }
}
