namespace RemovalTraces.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RemovalTraces.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   閉じる のようにローカライズされた文字列を検索します。
        /// </summary>
        public static string B_Close {
            get {
                return ResourceManager.GetString("B_Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   指定されたフォルダにゾーン情報なし のようにローカライズされた文字列を検索します。
        /// </summary>
        public static string E_ADSFILE {
            get {
                return ResourceManager.GetString("E_ADSFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   解除ファイルはありません のようにローカライズされた文字列を検索します。
        /// </summary>
        public static string E_NOFILE {
            get {
                return ResourceManager.GetString("E_NOFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}秒後にプログラム終了 のようにローカライズされた文字列を検索します。
        /// </summary>
        public static string M_CLOSETIME {
            get {
                return ResourceManager.GetString("M_CLOSETIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}件の {1}を解除しました のようにローカライズされた文字列を検索します。
        /// </summary>
        public static string M_COUNT {
            get {
                return ResourceManager.GetString("M_COUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ドラッグ＆ドロップ、または、SendTo操作でファイルの解除を選択 のようにローカライズされた文字列を検索します。
        /// </summary>
        public static string M_FIRST {
            get {
                return ResourceManager.GetString("M_FIRST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   解除 ... のようにローカライズされた文字列を検索します。
        /// </summary>
        public static string M_SENDTO {
            get {
                return ResourceManager.GetString("M_SENDTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   処理を中断しますか？ のようにローカライズされた文字列を検索します。
        /// </summary>
        public static string M_STOP {
            get {
                return ResourceManager.GetString("M_STOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   処理は中断しました  のようにローカライズされた文字列を検索します。
        /// </summary>
        public static string M_STOPEND {
            get {
                return ResourceManager.GetString("M_STOPEND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   解除 のようにローカライズされた文字列を検索します。
        /// </summary>
        public static string M_TITLE {
            get {
                return ResourceManager.GetString("M_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   停止 のようにローカライズされた文字列を検索します。
        /// </summary>
        public static string T_Stop {
            get {
                return ResourceManager.GetString("T_Stop", resourceCulture);
            }
        }
    }
}
