namespace ReplicationUI.Properties {
    /// <summary>
    ///   Класс ресурсов со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ReplicationUI.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap _7e0c8e9e7a5f4ca0abb0e8c6c2f0ae10 {
            get {
                object obj = ResourceManager.GetObject("7e0c8e9e7a5f4ca0abb0e8c6c2f0ae10", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Excel_2 {
            get {
                object obj = ResourceManager.GetObject("Excel_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap mn16_add {
            get {
                object obj = ResourceManager.GetObject("mn16-add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap mn16_delete {
            get {
                object obj = ResourceManager.GetObject("mn16-delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap mn16_refresh {
            get {
                object obj = ResourceManager.GetObject("mn16-refresh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap mn16_save {
            get {
                object obj = ResourceManager.GetObject("mn16-save", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap top_gear {
            get {
                object obj = ResourceManager.GetObject("top_gear", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
