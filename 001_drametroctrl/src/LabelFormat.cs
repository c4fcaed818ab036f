/*
 * Lays out a row of value labels inside a fixed width, keeping parallel per-label lists of value,
 * left edge, width and visibility. Callers Add each label and then call Format. Format pins the
 * end labels and hides inner labels until the shown ones no longer overlap.
 */
namespace drametro.ctrl {
  using System;
  using System.Collections.Generic;
  using DevExpress.Utils.Drawing;
  using DevExpress.XtraEditors.ViewInfo;

  internal class LabelFormat : IDisposable {
    private Int32 ContainerWidth = 0;
    public Int32 Count = 0;
    public List<Int32> Value = new List<int>();
    public List<Single> Left = new List<float>();
    public List<Single> Width = new List<float>();
    public List<Boolean> IsPrinting = new List<Boolean>();
    public Single Top = 0f;

    #region Constructors

    //http://msdn.microsoft.com/en-us/library/orm-9780596527570-09-04.aspx

    public LabelFormat(Int32 containerWidth) {
      ContainerWidth = containerWidth;
    }
    public void Add(Int32 value, Single left, Single top, Single width) {
      Value.Add(value);
      Left.Add(left);
      Width.Add(width);
      IsPrinting.Add(true);
      // One Top serves the whole row, and each Add overwrites it.
      Top = top;
      Count++;
    }

    public void Format() {
      if (Left.Count == 0)
        return;
      int j = 1;
      bool allFits = false;
      bool anyOverflow = false;
      Left[0] = 4F ;

      // With a single label this overwrites the pin at 4, leaving that label right-aligned.
      Left[Count - 1] = ContainerWidth - Width[Count - 1];

      // Step j doubles from 1 until each shown label clears the next shown one. With 5 labels, if
      // label 0 overlaps label 1, j becomes 2 and labels 0, 2 and 4 stay shown; if those clear
      // each other, the loop ends. Reaching 2 * Count stops the search even if overlaps remain.
      while (!allFits && j < 2 * Count) {
        for (int i = 0; i < Count - 1; i++) {
          if (i % j != 0)
            IsPrinting[i] = false;
          else
            IsPrinting[i] = true;
        }

        for (int i = 0; i < Count - 1; i++) {
          // Each shown label i is tested against the next shown label, i + j or the last label,
          // whichever comes first.
          if (i % j == 0)
            if (IsPrinting[Math.Min(i + j, Count - 1)])
              if (Left[i] + Width[i] > Left[Math.Min(i + j, Count - 1)]) {
                j = j * 2;
                anyOverflow = true;

                break;
              }
        }

        if (!anyOverflow)
          allFits = true;
        else
          anyOverflow = false;
      }
      IsPrinting[0] = true;
      IsPrinting[Count - 1] = true;
    }

    public void Dispose() {
      Value.Clear();
      Left.Clear();
      Width.Clear();
      IsPrinting.Clear();
    }
    #endregion Constructors
  }
}
