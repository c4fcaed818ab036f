/*
 * Stacks a parent's editors one below another, stretches each one to the parent's width, and
 * places each editor's label, named "label" plus the editor's name, in a left column. All spacing
 * comes from fixed fields; only the label column width can be changed.
 */
using System.Collections;
using System.Windows.Forms;
using DevExpress.XtraLayout;

namespace cyrivo.winform
{
    public sealed class LayoutXO
    {
        private int _LabelAreaWidth = 75;
        private int _MarginContainer = 4;
        private int _HDistanceLabelEditor = 6;
        private int _DifferenceTopLabelEditor = 3;
        private int _VDistanceEditor = 4;

        public int LabelAreaWidth
        {
            get {
                    return _LabelAreaWidth;
                }
            set {
                _LabelAreaWidth = value; 
                }
        }
        
        public int MarginContainer { get { return _MarginContainer; } }
        
        public int HDistanceLabelEditor { get { return _HDistanceLabelEditor; } }
        
        public int DifferenceTopLabelEditor { get { return _DifferenceTopLabelEditor; } }
        
        public int VDistanceEditor { get { return _VDistanceEditor; } }

        public void ArrangeEditors(System.Collections.IEnumerable editors)
        {
            // The parent is taken from the first non-null editor, and the layout assumes every
            // editor shares it. Null entries are skipped and do not advance the index.
            Control parentContainer = null;
            int index = 0;
            Control previousEditor = null;
            foreach (System.Windows.Forms.Control aktEditor in editors)
            {
                if (aktEditor != null)
                {
                    if (index == 0) parentContainer = aktEditor.Parent;

                    int labelAreaWidth = _LabelAreaWidth;
                    
                    Control label = null;
                    if (parentContainer.Controls.ContainsKey("label" + aktEditor.Name))
                        label = parentContainer.Controls["label" + aktEditor.Name];

                    if (label == null) labelAreaWidth = 0;

                    // Example: with a client width of 400 and a label present, the width is
                    // 400-75-6-4=315 at x=81; without a label it is 390 at x=6.
                    aktEditor.Width = parentContainer.ClientSize.Width
                                    - labelAreaWidth
                                    - _HDistanceLabelEditor
                                    - _MarginContainer;
                    
                    if (index == 0)
                    {
                        aktEditor.Location = new System.Drawing.Point(labelAreaWidth + _HDistanceLabelEditor, _MarginContainer);
                    }
                    else
                    { 
                        // Each later editor sits _VDistanceEditor below the previous non-null
                        // editor's bottom edge.
                        aktEditor.Location = new System.Drawing.Point(labelAreaWidth + _HDistanceLabelEditor
                                       , previousEditor.Bottom + _VDistanceEditor);
                    }

                    if (label != null)
                        label.Location = new System.Drawing.Point(_LabelAreaWidth - label.Width
                                                      , aktEditor.Top + _DifferenceTopLabelEditor);

                    previousEditor = aktEditor;
                    index++;
                }
            }
        }
    }
}
