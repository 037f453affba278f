namespace ralraRex.DownloadManager.Common.LgotaRecipeServiceReference {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    using System.ComponentModel;
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RecipeClient2))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RecipeClient2Out))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RecipeClient))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RecipeResponseInfoOut))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LpuRecipeSignatureData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentHash))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LpuRecipePdfData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LpuRecipe))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LpuRecipeRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RecipeReestr))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RecipeRequest2))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MnnItem))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RecipeReserveInfo))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Recipe))]
    public abstract class Entity : System.ComponentModel.INotifyPropertyChanged {
        
        private System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler;
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler currentHandler = this.propertyChangedHandler;
                System.ComponentModel.PropertyChangedEventHandler expectedHandler;
                do {
                    expectedHandler = currentHandler;
                    System.ComponentModel.PropertyChangedEventHandler originalHandler;
                    System.ComponentModel.PropertyChangedEventHandler combinedHandler;
                    originalHandler = expectedHandler;
                    combinedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(originalHandler, value)));
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, combinedHandler, expectedHandler);
                } while (((object)currentHandler != (object)expectedHandler));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler currentHandler = this.propertyChangedHandler;
                System.ComponentModel.PropertyChangedEventHandler expectedHandler;
                do {
                    expectedHandler = currentHandler;
                    System.ComponentModel.PropertyChangedEventHandler originalHandler;
                    System.ComponentModel.PropertyChangedEventHandler reducedHandler;
                    originalHandler = expectedHandler;
                    reducedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(originalHandler, value)));
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, reducedHandler, expectedHandler);
                } while (((object)currentHandler != (object)expectedHandler));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler handler;
            handler = this.propertyChangedHandler;
            if ((handler != null)) {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
