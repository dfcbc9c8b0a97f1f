using System.Collections.Generic;
using System.Windows;

namespace PromptUI {
    /// <summary>
    /// With Map {"a": "Alpha"}, Value "a" gives "Alpha" and Value "b" gives "b". A null Map or Value
    /// makes Description return Value.
    /// </summary>
    public class ValueMap : DependencyObject{
        public ValueMap() {
            _dict = _map;
        }

        IDictionary<object,object> _dict;
        ResourceDictionary _map = new ResourceDictionary();
        public ResourceDictionary Map {
            get {
                return _map;
            }
            set {
                _dict = value;
                _map = value;
            }
        }

        public string Value { get; set; }

        public string Description {
            get {
                if(_dict == null || Value == null) {
                    return Value;
                }
                
                object vd;
                if(!_dict.TryGetValue(Value, out vd)) {
                    return Value;
                }

                return vd.ToString();
            }
        }
    }
}
