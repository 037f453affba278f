namespace ralraRex.ARMCasherNew.Properties {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан средством "StronglyTypedResourceBuilder"
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ralraRex.ARMCasherNew.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap _lock {
            get {
                object obj = ResourceManager.GetObject("lock", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap add {
            get {
                object obj = ResourceManager.GetObject("add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BadItem {
            get {
                object obj = ResourceManager.GetObject("BadItem", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BadItemsChequeIcon {
            get {
                object obj = ResourceManager.GetObject("BadItemsChequeIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BannerGoodsDay {
            get {
                object obj = ResourceManager.GetObject("BannerGoodsDay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BannerGoodsDayBlank {
            get {
                object obj = ResourceManager.GetObject("BannerGoodsDayBlank", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BannerGoodsDayLogo {
            get {
                object obj = ResourceManager.GetObject("BannerGoodsDayLogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BannerPromotionBlue {
            get {
                object obj = ResourceManager.GetObject("BannerPromotionBlue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BannerPromotionBonus {
            get {
                object obj = ResourceManager.GetObject("BannerPromotionBonus", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BannerPromotionGreen {
            get {
                object obj = ResourceManager.GetObject("BannerPromotionGreen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BannerPromotionOrange {
            get {
                object obj = ResourceManager.GetObject("BannerPromotionOrange", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap c2_errors {
            get {
                object obj = ResourceManager.GetObject("c2_errors", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cart {
            get {
                object obj = ResourceManager.GetObject("cart", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ChequeReplacementHintLabel {
            get {
                return ResourceManager.GetString("ChequeReplacementHintLabel", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap close {
            get {
                object obj = ResourceManager.GetObject("close", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap close_button {
            get {
                object obj = ResourceManager.GetObject("close_button", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap delete {
            get {
                object obj = ResourceManager.GetObject("delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap InternetOrderIcon {
            get {
                object obj = ResourceManager.GetObject("InternetOrderIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap IsActionItem {
            get {
                object obj = ResourceManager.GetObject("IsActionItem", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string IsActionItemHint {
            get {
                return ResourceManager.GetString("IsActionItemHint", resourceCulture);
            }
        }
        
        internal static string IsActionItemReplacedHint {
            get {
                return ResourceManager.GetString("IsActionItemReplacedHint", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap IsNotActionItem {
            get {
                object obj = ResourceManager.GetObject("IsNotActionItem", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Key1 {
            get {
                object obj = ResourceManager.GetObject("Key1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LogoCoin16 {
            get {
                object obj = ResourceManager.GetObject("LogoCoin16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LogoCoin32 {
            get {
                object obj = ResourceManager.GetObject("LogoCoin32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LogoMyHealth16 {
            get {
                object obj = ResourceManager.GetObject("LogoMyHealth16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LogoMyHealth32 {
            get {
                object obj = ResourceManager.GetObject("LogoMyHealth32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LogoProapteka16 {
            get {
                object obj = ResourceManager.GetObject("LogoProapteka16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LogoProaptekaBlue16 {
            get {
                object obj = ResourceManager.GetObject("LogoProaptekaBlue16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LogoProaptekaBlue32 {
            get {
                object obj = ResourceManager.GetObject("LogoProaptekaBlue32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string mbUpdateRequired_Caption {
            get {
                return ResourceManager.GetString("mbUpdateRequired_Caption", resourceCulture);
            }
        }
        
        internal static string mbUpdateRequired_Message {
            get {
                return ResourceManager.GetString("mbUpdateRequired_Message", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap microphone {
            get {
                object obj = ResourceManager.GetObject("microphone", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap mn16_refresh {
            get {
                object obj = ResourceManager.GetObject("mn16-refresh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string MoveGoodOnOtherStore {
            get {
                return ResourceManager.GetString("MoveGoodOnOtherStore", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap MyHealth {
            get {
                object obj = ResourceManager.GetObject("MyHealth", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string NoReplacements {
            get {
                return ResourceManager.GetString("NoReplacements", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap PlateMyHealth {
            get {
                object obj = ResourceManager.GetObject("PlateMyHealth", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PlateMyHealthChequeBall {
            get {
                object obj = ResourceManager.GetObject("PlateMyHealthChequeBall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PlateMyHealthTotalBall {
            get {
                object obj = ResourceManager.GetObject("PlateMyHealthTotalBall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string RapidSoftRefundDenied {
            get {
                return ResourceManager.GetString("RapidSoftRefundDenied", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ReplacedItem {
            get {
                object obj = ResourceManager.GetObject("ReplacedItem", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ReplaceItemHint {
            get {
                return ResourceManager.GetString("ReplaceItemHint", resourceCulture);
            }
        }
        
        internal static string String {
            get {
                return ResourceManager.GetString("String", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap unlock {
            get {
                object obj = ResourceManager.GetObject("unlock", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap zdr_search {
            get {
                object obj = ResourceManager.GetObject("zdr_search", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap zdrlogo {
            get {
                object obj = ResourceManager.GetObject("zdrlogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap zedit {
            get {
                object obj = ResourceManager.GetObject("zedit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
