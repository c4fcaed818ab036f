/*
 * Switches the module shown in one panel when a navigation link is chosen. Each link's Tag carries
 * a NavBarGroupTagObject that names the module type and caches its instance. A module is therefore
 * built through its parameterless constructor and initialized once, then reused on later visits.
 * Showing a module hides the current one, replaces the panel's content with the chosen one and
 * calls ShowModule with whether this is its first showing. Any error ends in an error message box
 * instead of reaching the caller.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;

namespace drametro.scheduler.desktop
{
    public class ModulesNavigator
    {
        private readonly PanelControl _PanelContainer;
        /// <summary>
        /// Caption of the module most recently created, not the one most recently shown, used in
        /// the error text.
        /// </summary>
        private string _CurrentModuleName = string.Empty;

        public ModulesNavigator(PanelControl panelContainer)
        {
            _PanelContainer = panelContainer;
        }

        public void ChangeSelectedItem(NavBarItemLink link)
        {
            // Links whose tag is not a NavBarGroupTagObject are ignored.
            if (link.Item.Tag is not NavBarGroupTagObject objectTag)
            {
                return;
            }

            try
            {
                // This is taken before the module is created, so it is true exactly on the call
                // that builds the module.
                var isFirstShow = objectTag.Module == null;
                if (objectTag.Module == null)
                {
                    // Instantiate and Initialize module
                    var constructor = objectTag.ModuleType.GetConstructor(Type.EmptyTypes);
                    // A type without a parameterless constructor leaves Module null, and then
                    // nothing is shown.
                    if (constructor != null)
                    {
                        try
                        {
                            objectTag.Module = constructor.Invoke(null) as BaseModule;
                            objectTag.Module.InitializeModule();

                            _CurrentModuleName = link.Caption;
                        }
                        catch (Exception ex)
                        {
                            var entryAssembly = Assembly.GetEntryAssembly();
                            // Wraps the error with the link caption, the previous module name and
                            // the startup assembly path; the outer catch then shows it.
                            throw new ApplicationException
                                (string.Format(
                                    "Error on Showing Module: {0}\r\nPrevModule: {1}\r\nStartUp: {2}",
                                        link.Caption, _CurrentModuleName, entryAssembly != null ? entryAssembly.Location : string.Empty),
                                   ex);
                        }
                    }
                }

                // show module
                if (objectTag.Module != null)
                {
                    CurrentModule?.HideModule();
                    // Clear removes the old module without disposing it, and it stays cached in
                    // its tag for the next visit.
                    _PanelContainer.Controls.Clear();
                    _PanelContainer.Controls.Add(objectTag.Module);
                    objectTag.Module.Dock = DockStyle.Fill;

                    objectTag.Module.ShowModule(isFirstShow);
                    objectTag.Module.Visible = true;
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// After a switch the panel holds only the module added above, so the first control is the
        /// current one. An empty panel gives null.
        /// </summary>
        public BaseModule CurrentModule => _PanelContainer.Controls.Count == 0 ? null : _PanelContainer.Controls[0] as BaseModule;
    }

    public class NavBarGroupTagObject
    {
        public NavBarGroupTagObject(string name, Type moduleType)
        {
            Name = name;
            ModuleType = moduleType;
            Module = null;
        }

        public string Name { get; }

        public Type ModuleType { get; }

        /// <summary>
        /// ModulesNavigator sets this when it first builds the module, and reads it to reuse the
        /// instance afterwards.
        /// </summary>
        public BaseModule Module { get; set; }
    }
}
