namespace ralraRex.DownloadManager.Common.LgotaDrugstoreServiceReference {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public abstract partial class Entity : object, System.ComponentModel.INotifyPropertyChanged {
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler original;
                do {
                    original = handler;
                    System.ComponentModel.PropertyChangedEventHandler handler2 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, handler2, original);
                } while ((object.ReferenceEquals(handler, original) == false));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler original;
                do {
                    original = handler;
                    System.ComponentModel.PropertyChangedEventHandler handler2 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, handler2, original);
                } while ((object.ReferenceEquals(handler, original) == false));
            }
        }
        
        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
