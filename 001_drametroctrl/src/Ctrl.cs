namespace drametro.ctrl
{
    // Zwillinge der Delegates in devx.ctrl (008 Ctrl.cs), das noch nicht im Build von 008 steht

    /// <summary> Vor- bzw. Zurück-Taste des ForBackwardButton gedrückt </summary>
    public delegate void ForwardBackButtonHandler();

    /// <summary> Ein Button des GALVEFENButtonPanel wurde geklickt; key ist sein Schlüssel </summary>
    public delegate void CmdPanelBtnClicked(string key);
}
