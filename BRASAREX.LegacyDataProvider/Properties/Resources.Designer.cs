namespace BRASAREX.LegacyDataProvider.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класс с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BRASAREX.LegacyDataProvider.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;dimensions x=&quot;190&quot; y=&quot;160&quot; /&gt;
        ///&lt;layers&gt;
        ///&lt;layer index=&quot;0&quot; hidden=&quot;0&quot; locked=&quot;0&quot; width=&quot;0&quot; color=&quot;#000000&quot; /&gt;
        ///&lt;layer index=&quot;1&quot; hidden=&quot;0&quot; locked=&quot;0&quot; width=&quot;2&quot; color=&quot;#ff0000&quot; /&gt;
        ///&lt;layer index=&quot;2&quot; hidden=&quot;0&quot; locked=&quot;0&quot; width=&quot;0&quot; color=&quot;#000000&quot; /&gt;
        ///&lt;layer index=&quot;3&quot; hidden=&quot;0&quot; locked=&quot;0&quot; width=&quot;2&quot; color=&quot;#ffffff&quot; /&gt;
        ///&lt;layer index=&quot;4&quot; hidden=&quot;0&quot; locked=&quot;0&quot; width=&quot;0&quot; color=&quot;Orange&quot; /&gt;
        ///&lt;layer index=&quot;5&quot; hidden=&quot;0&quot; locked=&quot;0&quot; width=&quot;0&quot; color=&quot;#00aba9&quot; /&gt;
        ///&lt;layer index=&quot;6&quot; hidden=&quot;0&quot; locked=&quot;0&quot; width=&quot;0&quot; color=&quot;#ff00ff&quot; /&gt;
        ///&lt;layer index=&quot;7&quot; hi [остаток строки не уместился]&quot;;.
        /// </summary>
        internal static string schema {
            get {
                return ResourceManager.GetString("schema", resourceCulture);
            }
        }
    }
}
