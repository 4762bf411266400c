/*
 * Holds the add-in's process-wide singletons: the ThisAddIn instance, the application factory and
 * a lazily built ribbon collection. ThisAddIn and Factory are write-once, so the first assignment
 * sticks and any later one throws NotSupportedException. Ribbons builds its collection from
 * Factory on first read, so Factory must be assigned before then.
 */
using Microsoft.Office.Tools.Word;
using System;
using System.Diagnostics;
using System.CodeDom.Compiler;

namespace WordRewriter {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
    internal sealed class Globals {
        
        /// <summary>
        /// The private constructor leaves the class as a static holder only.
        /// </summary>
        private Globals() {
        }
        
        private static ThisAddIn _ThisAddIn;
        
        private static ApplicationFactory _factory;

        private static ThisRibbonCollection _ThisRibbonCollection;

        internal static ThisAddIn ThisAddIn {
            get {
                return _ThisAddIn;
            }
            set {
                // Only the first assignment is accepted, so the instance cannot be replaced after
                // startup.
                if ((_ThisAddIn == null)) {
                    _ThisAddIn = value;
                }
                else {
                    throw new System.NotSupportedException();
                }
            }
        }
        
        internal static ApplicationFactory Factory {
            get {
                return _factory;
            }
            set {
                if ((_factory == null)) {
                    _factory = value;
                }
                else {
                    throw new System.NotSupportedException();
                }
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static ThisRibbonCollection Ribbons {
            get {
                if ((Globals._ThisRibbonCollection == null)) {
                    // The collection is created once on first access and then cached; Factory must
                    // already be set at that point.
                    Globals._ThisRibbonCollection = new ThisRibbonCollection(Globals.Factory.GetRibbonFactory());
                }
                return Globals._ThisRibbonCollection;
            }
        }
    }
}
