/*
 * Provides design-time support for the expression editor panel control. Initialize stores the
 * panel and adds an About verb. ActionLists lazily builds one smart-tag list whose
 * ExpressionEditor setter calls back into SetEditorProperty. SetEditorProperty writes the value
 * through the panel's property descriptor and then raises changing and changed notifications
 * through the host's change service. Initialize must run first, because every other member reads
 * the panel it stores.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Globalization;

namespace C1.Win.ExpressionEditor.Design
{
  /// <summary>
  /// Designer for <see cref="C1.Win.ExpressionEditor.C1ExpressionEditorPanel"/>.
  /// </summary>
  public class C1ExpressionEditorPanelDesigner : ControlDesigner
  {
    private C1ExpressionEditorPanel _panel;
    private DesignerActionListCollection _actionLists;

    #region C1ExpressionEditorPanelDesigner

    /// <summary>
    /// Performs designer initialization.
    /// </summary>
    /// <param name="component">Specifies the component for which the designer is initialized.</param>
    public override void Initialize(IComponent component)
    {
      base.Initialize(component);

      // Only controls are accepted; a check after base initialization still rejects the component
      // before any verb is added.
      if (!(component is Control))
        throw new ArgumentException();

      // The as cast leaves _panel null for a control of another type, which is why the helpers
      // below test it for null.
      _panel = component as C1ExpressionEditorPanel;

      // With the default caption format "About {0}", an instance of exactly this panel type gets
      // the verb text "About C1ExpressionEditorPanel".
      Verbs.Add(new DesignerVerb(GetAboutVerbText(_panel.GetType().Name), OnAboutVerb));
    }

    /// <summary>
    /// Disposes designer object.
    /// </summary>
    /// <param name="disposing">Indicate whether to dispose</param>
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

#endregion

#region helper methods

    /// <summary>
    /// SetEditorProperty uses this as a gate, so an unsited panel, or a site without
    /// IComponentChangeService, gets no property writes through the smart tag.
    /// </summary>
    internal bool HasChangeService()
    {
      if (_panel != null && _panel.Site != null && _panel.Site.GetService(typeof(IComponentChangeService)) != null)
      {
        return true;
      }
      return false;
    }

    // Should notify the Designer Host to Update
    internal void NotifyComponentChanged()
    {
      if (_panel != null && _panel.Site != null)
      {
        // The service is fetched again here rather than cached, so each notification uses whatever
        // the site currently provides.
        IComponentChangeService service = (IComponentChangeService)_panel.Site.GetService(typeof(IComponentChangeService));

        if (service != null)
        {
          try
          {
            // Changing must be raised before Changed; the null member and values report a change
            // to the panel as a whole, not to one property.
            service.OnComponentChanging(_panel, null);
            service.OnComponentChanged(_panel, null, null, null);
          }
          catch (Exception ex)
          {
            // A failure from the change service is shown in a message box instead of propagating
            // to the smart-tag setter.
            MessageBox.Show(ex.Message, "Microsoft Visual Studio");
          }
        }
      }
    }

    // This method sets the passed property of the designed object to the passed value
    internal void SetEditorProperty(string memberName, object value)
    {
      if (_panel != null)
      {
        if (HasChangeService())
        {
          try
          {
            // Lookup is by property name, so a name that matches no property of the panel yields
            // null and nothing is set or notified.
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(_panel)[memberName];
            if (descriptor != null)
            {
              if (_panel != null)
                descriptor.SetValue(_panel, value);
              // The notification follows the write so the host sees the new value when it handles
              // the change.
              NotifyComponentChanged();
            }
          }
          catch
          {
          }
        }
      }
    }
#endregion

#region candidate verbs methods

    private void OnAboutVerb(object sender, EventArgs e)
    {
      _panel.ShowAboutBox();
    }
    /// <summary>
    /// Static so the action list can caption its About item with the same text as the verb.
    /// </summary>
    internal static string GetAboutVerbText(string controlName)
    {
      return string.Format(CultureInfo.CurrentCulture, Localization.DesignStrings.StrAboutVerbCaption, controlName);
    }

    #endregion

#region Smart tag actions

    /// <summary>
    /// Gets the collection of <see cref="DesignerActionList"/> objects associated with this designer.
    /// </summary>
    public override DesignerActionListCollection ActionLists
    {
      get
      {
        // The list collection is built on first access and the same instance is returned
        // afterwards.
        if (_actionLists == null)
        {
          _actionLists = new DesignerActionListCollection();
          _actionLists.Add(new C1ExpressionEditorPanelActionList(this));
        }
        return _actionLists;
      }
    }

#endregion
  }

  #region C1ExpressionEditorPanelActionList

  /// <summary>
  /// Smart-tag list for the panel: reads go straight to the panel, writes go through the designer
  /// so they raise change notifications.
  /// </summary>
  class C1ExpressionEditorPanelActionList : DesignerActionList
  {
    private DesignerActionUIService _designerActionUIservice = null;
    private C1ExpressionEditorPanelDesigner _designer;
    private C1ExpressionEditorPanel _panel;
    private DesignerActionItemCollection _actions;

    public C1ExpressionEditorPanelActionList(C1ExpressionEditorPanelDesigner designer)
       : base(designer.Component)
    {
      _designer = designer;

      _panel = designer.Component as C1ExpressionEditorPanel;

      _designerActionUIservice = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
    }

    /// <summary>
    /// The setter passes "ExpressionEditor" by name, which must match the panel's property for the
    /// descriptor lookup to find it.
    /// </summary>
    public C1ExpressionEditor ExpressionEditor
    {
      get { return _panel.ExpressionEditor; }
      set { _designer.SetEditorProperty("ExpressionEditor", value); }
    }

    /// <summary>
    /// Invoked by name through the method item added at the end of GetSortedActionItems; renaming
    /// it breaks that entry.
    /// </summary>
    private void ShowAboutBox()
    {
      _panel.ShowAboutBox();
    }

    /// <summary>
    /// Gets the designer action items for this smart tag.
    /// </summary>
    /// <returns>A <see cref="T:System.ComponentModel.Design.DesignerActionItemCollection"/>  containing the <see cref="T:System.ComponentModel.Design.DesignerActionItem"/> objects for this smart tag.</returns>
    public override DesignerActionItemCollection GetSortedActionItems()
    {
      // Items are built once and cached; the "Data" category string ties the property item to its
      // header.
      if (_actions == null)
      {
        _actions = new DesignerActionItemCollection();

        _actions.Add(new DesignerActionHeaderItem(Localization.DesignStrings.Data, "Data"));
        // The first argument names the ExpressionEditor property of this list, which the smart tag
        // reads and writes.
        _actions.Add(new DesignerActionPropertyItem("ExpressionEditor", Localization.DesignStrings.ChooseExpressionEditor, "Data", Localization.DesignStrings.ExpressionEditor));

        _actions.Add(new DesignerActionMethodItem(this, "ShowAboutBox", C1ExpressionEditorPanelDesigner.GetAboutVerbText(_panel.GetType().Name)));
      }

      return _actions;
    }
  }

  #endregion
}
