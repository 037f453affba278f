namespace ralraRex.Dictionary.Client.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией: картинки кнопок форм справочников.
    ///   Картинок нет в исходниках: Resources.resx пуст, свойства возвращают null.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ralraRex.Dictionary.Client.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static global::System.Drawing.Bitmap EditDisabled {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("EditDisabled", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap EditEnabled {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("EditEnabled", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap EditEnabledAsAdminGreen {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("EditEnabledAsAdminGreen", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap EditEnabledAsAdminRed {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("EditEnabledAsAdminRed", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap LogoMyHealth16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("LogoMyHealth16", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap LogoProapteka16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("LogoProapteka16", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap close_box_16x16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("close_box_16x16", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap export_16x16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("export_16x16", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap floppy_blue_16x16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("floppy_blue_16x16", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap folder_16x16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("folder_16x16", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap Добавить_16x16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Добавить_16x16", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap Обновить_16x16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Обновить_16x16", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap Редактировать_16x16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Редактировать_16x16", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap Убрать_16x16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Убрать_16x16", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap Удалить_16x16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Удалить_16x16", resourceCulture)));
            }
        }
    }
}
