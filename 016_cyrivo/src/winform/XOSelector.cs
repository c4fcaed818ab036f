/*
 * Picks which XO types a user gets for an interface name, and stores the user's own choice per
 * topic. Available infos come from Factory.App and are wrapped by XOSelectionLicensing. They are
 * then filtered by the user's role and current profession, with each wrapper reading the inner
 * list on every access. Defaults filter that result further by IsDefault. A stored user choice is
 * read back as type names and wins over the defaults when it is not empty. Saving checks every
 * type first and writes the names only if all of them pass.
 */
using System;
using System.Collections.Generic;
using cyrivo.app;
using cyrivo.app.core;
using cyrivo.security;

namespace cyrivo.winform {
  public class XOSelector {

    private XOSelector() { }
    /// <summary>
    /// This is a singleton. The empty static constructor in Nested keeps the instance from being
    /// created before XO is first read.
    /// </summary>
    public static XOSelector XO {
      get {
        return Nested._Instance;
      }
    }

    public List<IXOInfo> GetAvailableXO(String interfaceName) {
      return pGetAvailableXO(interfaceName).SelectedXOList;
    }

    /// <summary>
    /// Topic stays null here, because the source uses only the interface name. XOSelectionLicensing
    /// wraps the source directly, then authorization, with profession outermost.
    /// </summary>
    private IXOSelection pGetAvailableXO(String interfaceName, String topic = null) {
      return new XOSelectionProfession(
               new XOSelectionAuthorization(
                 new XOSelectionLicensing(
                   new XOSelectionAvailable(topic, interfaceName)))
             );
    }

    public List<IXOInfo> GetDefaultXO(String interfaceName) {
      return new XOSelectionDefaultProfession(pGetAvailableXO(interfaceName)).SelectedXOList;
    }

    /// <summary>
    /// The stored list is returned as read, without the role and profession filters. Only an empty
    /// stored list falls back to GetDefaultXO.
    /// </summary>
    public List<IXOInfo> GetUserXO(String topic, String interfaceName) {
      List<IXOInfo> list = new XOSelectionUserOption(topic, interfaceName).SelectedXOList;
      if (list.Count > 0)
        return list;
      return GetDefaultXO(interfaceName);
    }

    public void SetUserXO(String topic, String interfaceName, List<Type> xoTypes) {
      pSetXObyTopic(topic, interfaceName, xoTypes);
    }

    public void SetUserXO(String topic, String interfaceName, List<IXOInfo> xoInfo) {
      pSetXObyTopic(topic, interfaceName, xoInfo);
    }

    private void pSetXObyTopic(String topic, String interfaceName, List<IXOInfo> xoInfos) {
      // A null or empty list stores null for the topic and interface instead of an empty array.
      if (xoInfos == null || xoInfos.Count == 0) {
        UserConfiguration.User.SetSettingByTopic(topic, interfaceName, null);
        return;
      }
      // All types are checked before anything is written, so one failing type throws
      // XOSelectorException and nothing is stored.
      foreach (IXOInfo xoInfo in xoInfos)
        pCheckXOBeforeSaveSetting(xoInfo.Type, interfaceName);
      UserConfiguration.User.SetSettingByTopic(topic, interfaceName, pTypeListToArray(xoInfos));
    }

    private void pSetXObyTopic(String topic, String interfaceName, List<Type> xoTypes) {
      if (xoTypes == null || xoTypes.Count == 0) {
        UserConfiguration.User.SetSettingByTopic(topic, interfaceName, null);
        return;
      }
      foreach (Type xoType in xoTypes)
        pCheckXOBeforeSaveSetting(xoType, interfaceName);
      UserConfiguration.User.SetSettingByTopic(topic, interfaceName, pTypeListToArray(xoTypes));
    }

    private void pCheckXOBeforeSaveSetting(Type xoType, String interfaceName) {
      // GetInterface matches the interface by name. A type that lacks it, or that the user's role
      // does not allow, is rejected with a German message naming the type.
      if (xoType.GetInterface(interfaceName) == null)
        throw new XOSelectorException(xoType.Name + " implementiert " + interfaceName + " nicht!");
      if (!UserConfiguration.User.TypeIsInRole(xoType))
        throw new XOSelectorException(xoType.Name + " ist nicht authorisiert!");
    }

    /// <summary>
    /// Only the short type name is stored, and reading resolves it again through
    /// Factory.App.GetXOInfo. Two types give a two-element array of their names, in list order.
    /// </summary>
    private String[] pTypeListToArray(List<Type> xoTypes) {
      String[] xoStrings = new String[xoTypes.Count];
      for (int i = 0; i < xoTypes.Count; i++)
        xoStrings[i] = xoTypes[i].Name;
      return xoStrings;
    }

    private String[] pTypeListToArray(List<IXOInfo> xoInfos) {
      String[] xoStrings = new String[xoInfos.Count];
      for (int i = 0; i < xoInfos.Count; i++)
        xoStrings[i] = xoInfos[i].Type.Name;
      return xoStrings;
    }

    private class Nested {
      static Nested() { }

      internal static readonly XOSelector _Instance = new XOSelector();
    }

  }
  public class XOSelectorException : Exception {
    public XOSelectorException(string message)
      : base(message)
    {
       
    }
  }
  /// <summary>
  /// Base of the selection chain. The wrapped selection is null for list sources. Wrappers built
  /// with the one-argument constructor leave Topic and InterfaceName unset, and override them to
  /// forward the inner values.
  /// </summary>
  abstract class XOSelection : IXOSelection {
    protected IXOSelection IXOSelection;

    public abstract List<IXOInfo> SelectedXOList { get; }

    public virtual String Topic { get; private set; }

    public virtual String InterfaceName { get; private set; }

    public XOSelection(IXOSelection xoSelection, String topic, String interfaceName) {
      IXOSelection = xoSelection;
      Topic = topic;
      InterfaceName = interfaceName;
    }

    public XOSelection(IXOSelection xoSelection) {
      IXOSelection = xoSelection;
    }

  }
  class XOSelectionAvailable : XOSelection {
    public XOSelectionAvailable(String topic, String interfaceName)
      : base(null, topic, interfaceName) {
    }

    public override List<IXOInfo> SelectedXOList {
      get {
        // Source of the chain: the XO infos that Factory.App returns for the interface name.
        return Factory.App.FilterXOInfo(InterfaceName);
      }
    }
  }
  class XOSelectionLicensing : XOSelection {
    public XOSelectionLicensing(IXOSelection xoSelection)
      : base(xoSelection) {
    }

    public override String Topic {
      get {
        return IXOSelection.Topic;
      }
    }

    public override String InterfaceName {
      get {
        return IXOSelection.InterfaceName;
      }
    }

    public override List<IXOInfo> SelectedXOList {
      get {
        return IXOSelection.SelectedXOList;
      }
    }

  }
  class XOSelectionAuthorization : XOSelection {
    public XOSelectionAuthorization(IXOSelection xoSelection)
      : base(xoSelection) { }

    public override String Topic {
      get {
        return IXOSelection.Topic;
      }
    }

    public override String InterfaceName {
      get {
        return IXOSelection.InterfaceName;
      }
    }

    public override List<IXOInfo> SelectedXOList {
      get {
        // Keeps only the infos whose type the user's role allows.
        return IXOSelection.SelectedXOList.FindAll(myXOInfo => {
          return UserConfiguration.User.TypeIsInRole(myXOInfo.Type);
        });
      }
    }

  }
  class XOSelectionProfession : XOSelection {
    public XOSelectionProfession(IXOSelection xoSelection)
      : base(xoSelection) { }

    public override String Topic {
      get {
        return IXOSelection.Topic;
      }
    }

    public override String InterfaceName {
      get {
        return IXOSelection.InterfaceName;
      }
    }

    public override List<IXOInfo> SelectedXOList {
      get {
        // Keeps the infos whose Profession list contains the current user's profession, as
        // compared by List.Contains. The profession is read once per access.
        IProfession myProf = UserMinister.CurrentUserIdentity.Profession;
        return IXOSelection.SelectedXOList.FindAll(myXOInfo => {
          return myXOInfo.Profession.Contains(myProf);
        });
      }
    }

  }
  class XOSelectionDefaultProfession : XOSelection {
    public XOSelectionDefaultProfession(IXOSelection xoSelection)
      : base(xoSelection) { }

    public override String Topic {
      get {
        return IXOSelection.Topic;
      }
    }

    public override String InterfaceName {
      get {
        return IXOSelection.InterfaceName;
      }
    }

    public override List<IXOInfo> SelectedXOList {
      get {
        IProfession myProf = UserMinister.CurrentUserIdentity.Profession;
        return IXOSelection.SelectedXOList.FindAll(myXOInfo => {
          // Among the XOInfoBase classes, CommonXOInfo never qualifies here and DefaultXOInfo
          // always does.
          return myXOInfo.IsDefault(myProf);
        });
      }
    }

  }
  class XOSelectionUserOption : XOSelection {
    public XOSelectionUserOption(String topic, String interfaceName)
      : base(null, topic, interfaceName) { }

    public override List<IXOInfo> SelectedXOList {
      get {
        List<IXOInfo> filteredXOInfos = new List<IXOInfo>();
        String[] typeNames = UserConfiguration.User.GetSettingByTopic(Topic, InterfaceName);
        for (int i = 0; i < typeNames.Length; i++) {
          // Null and empty names in the stored setting are skipped. Each other name becomes one
          // info, in stored order.
          if (typeNames[i] != null && typeNames[i] != String.Empty)
            filteredXOInfos.Add(Factory.App.GetXOInfo(typeNames[i]));
        }
        return filteredXOInfos;
      }
    }
  }
}
