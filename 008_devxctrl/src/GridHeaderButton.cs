/*
 * Abstract base class that draws an editor-style button inside GridView column headers and tracks
 * that button's mouse state per column. AddCustomButton creates a skin painter and hooks the
 * header-draw and mouse events. RemoveCustomButton, which Dispose also calls, unhooks them and
 * clears the cached state. Each header paint asks the subclass through OnShowColumnButton whether
 * to show the button and through OnDrawColumnButton which button kind to draw. The header is then
 * drawn by its normal painter, with the button on top. Mouse handlers hit-test the button, store a
 * Pressed, Hot or Normal state for the column, invalidate that header, and call the virtual
 * OnMouse hooks.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace devx.ctrl
{
  public abstract class GridHeaderButton : System.IDisposable
  {
    /// <summary>
    /// Per-column button state. A column with no entry is treated as Normal by pGetButtonState.
    /// </summary>
    private Dictionary<GridColumn, ObjectState> _EditorButtonState = new Dictionary<GridColumn, ObjectState>();
    private GridView _GridView;
    private SkinEditorButtonPainter _CustomButtonPainter;

    /// <summary>
    /// One reusable info object per button kind, shared by every column. Its Cache, Bounds and
    /// State are overwritten on each draw.
    /// </summary>
    private Dictionary<ButtonPredefines, EditorButtonObjectInfoArgs> _EditorButtonInfo = new Dictionary<ButtonPredefines, EditorButtonObjectInfoArgs>();
    private Size _ButtonSize;
    /// <summary>
    /// Keeps pMouseDown from re-entering while a subclass's OnMouseDown is running.
    /// </summary>
    private bool _IsBusy;

    public GridHeaderButton(GridView view)
    {
      _GridView = view;
      _ButtonSize = new Size(14, 14);
    }

    public void Dispose()
    {
      Dispose(true);
      System.GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      try
      {
        if (_GridView is not null & disposing)
        {
          RemoveCustomButton();
          _GridView = null;
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Returns without effect when no view is attached or when the painter already exists, so the
    /// events are never subscribed twice. After RemoveCustomButton sets the painter to null, the
    /// button can be added again.
    /// </summary>
    public void AddCustomButton()
    {
      if (_GridView is null || _CustomButtonPainter is not null)
        return;
      pCreateButtonPainter();
      pSubscribeToEvents();
    }

    private void pCreateButtonPainter()
    {
      _CustomButtonPainter = new SkinEditorButtonPainter(UserLookAndFeel.Default.ActiveLookAndFeel);
    }

    public void RemoveCustomButton()
    {
      // Unsubscribes before the painter is set to null, so no header draw can reach
      // pDrawCustomButton without a painter.
      pUnsubscribeFromEvents();
      _CustomButtonPainter = null;
      _EditorButtonInfo.Clear();
      _EditorButtonState.Clear();
    }

    private void pSubscribeToEvents()
    {
      _GridView.CustomDrawColumnHeader += pCustomDrawColumnHeader;
      _GridView.MouseDown += pMouseDown;
      _GridView.MouseUp += pMouseUp;
      _GridView.MouseMove += pMouseMove;
    }

    private void pUnsubscribeFromEvents()
    {
      if (_GridView is null)
        return;
      _GridView.CustomDrawColumnHeader -= pCustomDrawColumnHeader;
      _GridView.MouseDown -= pMouseDown;
      _GridView.MouseUp -= pMouseUp;
      _GridView.MouseMove -= pMouseMove;
    }

    private void pMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if (_IsBusy || _GridView is null)
        return;
      try
      {
        _IsBusy = true;
        // Only presses that land on a column header inside its button rectangle change the state.
        // Other hits return, and the finally block still clears the busy flag.
        var hi = _GridView.CalcHitInfo(e.Location);
        if (hi.HitTest != GridHitTest.Column)
          return;
        var column = hi.Column;
        if (IsButtonRect(e.Location, column))
        {
          pSetButtonState(column, DevExpress.Utils.Drawing.ObjectState.Pressed);
          OnMouseDown(column);
        }
      }
      finally
      {
        _IsBusy = false;
      }
    }

    protected virtual void OnMouseDown(GridColumn column)
    {
    }

    private void pMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if (_GridView is null)
        return;
      var hi = _GridView.CalcHitInfo(e.Location);
      if (hi.HitTest != GridHitTest.Column)
        return;
      var column = hi.Column;
      if (IsButtonRect(e.Location, column))
      {
        pSetButtonState(column, DevExpress.Utils.Drawing.ObjectState.Normal);
        OnMouseUp(column);
        // Marking the DevExpress mouse args as handled stops the grid from processing this release
        // as an ordinary click on the header.
        DXMouseEventArgs.GetMouseArgs(e).Handled = true;
      }
    }

    protected virtual void OnMouseUp(GridColumn column)
    {
    }

    private void pMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if (_GridView is null)
        return;
      var hi = _GridView.CalcHitInfo(e.Location);
      if (hi.HitTest != GridHitTest.Column)
        return;
      var column = hi.Column;
      // Fires on every move over a header. A move off the button sets Normal and calls
      // OnMouseLeave again each time, not just on the move that leaves the button.
      if (IsButtonRect(e.Location, column))
      {
        pSetButtonState(column, DevExpress.Utils.Drawing.ObjectState.Hot);
        OnMouseEnter(column);
      }
      else
      {
        pSetButtonState(column, DevExpress.Utils.Drawing.ObjectState.Normal);
        OnMouseLeave(column);
      }
    }

    protected virtual void OnMouseEnter(GridColumn column)
    {
    }

    protected virtual void OnMouseLeave(GridColumn column)
    {
    }

    protected bool IsButtonRect(Point point, GridColumn column)
    {
      if (_GridView is null)
        return false;
      // A temporary Graphics is needed to measure the header's inner elements. It is released in
      // finally even when the lookup throws.
      var gia = new GraphicsInfo();
      try
      {
        gia.AddGraphics(null);
        var columnArgs = (_GridView.GetViewInfo() as GridViewInfo).ColumnsInfo[column];
        var rect = pCalcButtonRect(columnArgs, gia.Graphics);
        if (!rect.Contains(point))
          return false;

        // A point over a button that OnShowColumnButton cancels for this column is reported as
        // outside, so hidden buttons never react to the mouse.
        var e = new OnShowColumnButtonArgs(columnArgs.Column);
        OnShowColumnButton(e);
        return !e.Cancel;
      }
      finally
      {
        gia.ReleaseGraphics();
      }
    }

    public Size ButtonSize
    {
      get
      {
        return _ButtonSize;
      }

      set
      {
        _ButtonSize = value;
      }
    }

    private Rectangle pCalcButtonRect(GridColumnInfoArgs columnArgs, System.Drawing.Graphics gr)
    {
      var bounds = columnArgs.Bounds;
      int innerElementsMinWidth = pCalcInnerElementsMinWidth(columnArgs, gr);
      // Places the button left of the header's inner elements with a 2-pixel gap and centers it
      // vertically. Example: a header with Right 180, Y 0 and height 20, inner elements 16 wide
      // and a 14x14 button gives x = 180-16-14-2 = 148 and y = 0+10-7 = 3.
      return new Rectangle(bounds.Right - innerElementsMinWidth - _ButtonSize.Width - 2, bounds.Y + bounds.Height / 2 - _ButtonSize.Height / 2, _ButtonSize.Width, _ButtonSize.Height);
    }

    private int pCalcInnerElementsMinWidth(GridColumnInfoArgs columnArgs, System.Drawing.Graphics gr)
    {
      {
        bool r = true;
        // The ref flag is passed in as true. Only the resulting width is used.
        return columnArgs.InnerElements.CalcMinSize(gr, ref r).Width;
      }
    }

    private ObjectState pGetButtonState(GridColumn column)
    {
      if (_EditorButtonState.ContainsKey(column))
        return _EditorButtonState[column];
      return DevExpress.Utils.Drawing.ObjectState.Normal;
    }

    private void pSetButtonState(GridColumn column, ObjectState state)
    {
      // Remove followed by Add replaces any existing entry. Invalidating the header makes it
      // repaint with the new state.
      _EditorButtonState.Remove(column);
      _EditorButtonState.Add(column, state);
      _GridView.InvalidateColumnHeader(column);
    }

    protected virtual void OnShowColumnButton(OnShowColumnButtonArgs arg)
    {
    }

    protected virtual void OnDrawColumnButton(OnDrawColumnButtonArgs arg)
    {
    }

    private void pCustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
    {
      if (e.Column is null || _GridView is null)
        return;
      var arg = new OnShowColumnButtonArgs(e.Column);
      OnShowColumnButton(arg);
      if (arg.Cancel)
        return;
      // The normal header is drawn before the button so the button appears on top of it.
      pDefaultDrawColumnHeader(e);
      var eButtonDraw = new OnDrawColumnButtonArgs(e.Column);
      OnDrawColumnButton(eButtonDraw);
      pDrawCustomButton(e, eButtonDraw.ButtonPredefines);
      // Handled stops the grid from drawing the header again over the custom drawing.
      e.Handled = true;
    }

    private static void pDefaultDrawColumnHeader(ColumnHeaderCustomDrawEventArgs e)
    {
      e.Painter.DrawObject(e.Info);
    }

    private void pDrawCustomButton(ColumnHeaderCustomDrawEventArgs e, ButtonPredefines btnPreDef)
    {
      _CustomButtonPainter.DrawObject(pGetButtonInfoArgs(e, btnPreDef));
    }

    private EditorButtonObjectInfoArgs pGetButtonInfoArgs(ColumnHeaderCustomDrawEventArgs e, ButtonPredefines btnPreDef)
    {
      EditorButtonObjectInfoArgs args;
      _EditorButtonInfo.TryGetValue(btnPreDef, out args);
      if (args is null)
      {
        args = new EditorButtonObjectInfoArgs(new EditorButton(btnPreDef), new AppearanceObject());
        _EditorButtonInfo.Add(btnPreDef, args);
      }

      // Because the args object is shared across columns, cache, bounds and state are refreshed
      // for the header being drawn on every call.
      args.Cache = e.Cache;
      args.Bounds = pCalcButtonRect(e.Info, e.Graphics);
      args.State = pGetButtonState(e.Column);
      return args;
    }
  }

  public class OnShowColumnButtonArgs
  {
    public readonly GridColumn Column;

    public bool Cancel;

    internal OnShowColumnButtonArgs(GridColumn column)
    {
      Column = column;
    }
  }

  public class OnDrawColumnButtonArgs
  {
    public readonly GridColumn Column;

    /// <summary>
    /// Defaults to Glyph unless OnDrawColumnButton changes it.
    /// </summary>
    public ButtonPredefines ButtonPredefines = ButtonPredefines.Glyph;

    internal OnDrawColumnButtonArgs(GridColumn column)
    {
      Column = column;
    }
  }
}
