/*
 * Moves the popup window of each popup-based repository item 2 pixels down every time it opens.
 * Each RepositoryItemPopupBase is subscribed once. Items of other types are ignored. Dispose
 * unsubscribes all of them and empties the list.
 */
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils.Win;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace devx.ctrl
{
  /// <summary>
  /// Used to adjust the drop down location of a look-up/combo/date editor
  /// </summary>
  public class HookPopUpLocation : System.IDisposable
  {
    /// <summary>
    /// Holds every repository subscribed so far so that Dispose can detach each one.
    /// </summary>
    List<RepositoryItemPopupBase> _RepositoryList = new List<RepositoryItemPopupBase>();

    /// <param name="repository">The repository to monitor</param>
    public HookPopUpLocation(RepositoryItem repository)
    {
      pAddAndRegisterRepository(repository);
    }

    public void Dispose()
    {
      _RepositoryList.ForEach((r) => r.Popup -= pPopUp);
      _RepositoryList.Clear();
    }

    public void AddRepository(RepositoryItem repository)
    {
      pAddAndRegisterRepository(repository);
    }

    private void pAddAndRegisterRepository(RepositoryItem repository)
    {
      var rp = repository as RepositoryItemPopupBase;
      // The Contains check stops the same repository from being hooked twice, which would shift
      // its popup twice.
      if (rp is null || _RepositoryList.Contains(rp))
        return;
      rp.Popup += pPopUp;
      _RepositoryList.Add(rp);
    }

    private void pPopUp(object sender, System.EventArgs e)
    {
      var p = sender as IPopupControl;
      if (p is null || p.PopupWindow is null)
        return;
      var pt = p.PopupWindow.Location;
      // Adds 2 to Y only. For example, a popup opening at (100, 200) is moved to (100, 202).
      p.PopupWindow.Location = new Point(pt.X, pt.Y + 2);
    }
  }
}
