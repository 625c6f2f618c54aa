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
  /// Designer for <see cref="C1.Win.ExpressionEditor.C1ExpressionEditor"/>.
  /// </summary>
  public class C1ExpressionEditorDesigner : ControlDesigner
  {
    private C1ExpressionEditor _editor;
    private DesignerActionListCollection _actionLists;

    #region C1ExpressionEditorDesigner

    /// <summary>
    /// Performs designer initialization.
    /// </summary>
    /// <param name="component">Specifies the component for which the designer is initialized.</param>
    public override void Initialize(IComponent component)
    {
      base.Initialize(component);

      // Only controls are accepted; any other component is rejected with ArgumentException.
      if (!(component is Control))
        throw new ArgumentException();

      _editor = component as C1ExpressionEditor;

      // Uses the runtime type name, so a derived control shows its own name in the verb.
      Verbs.Add(new DesignerVerb(GetAboutVerbText(_editor.GetType().Name), OnAboutVerb));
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

    internal bool HasChangeService()
    {
      // True only when the control is sited and the site supplies IComponentChangeService.
      if (_editor != null && _editor.Site != null && _editor.Site.GetService(typeof(IComponentChangeService)) != null)
      {
        return true;
      }
      return false;
    }

    // Should notify the Designer Host to Update
    internal void NotifyComponentChanged()
    {
      if (_editor != null && _editor.Site != null)
      {
        IComponentChangeService service = (IComponentChangeService)_editor.Site.GetService(typeof(IComponentChangeService));

        if (service != null)
        {
          try
          {
            // Changing must come before Changed. A null member marks the whole component as
            // modified, so the designer reserializes it.
            service.OnComponentChanging(_editor, null);
            service.OnComponentChanged(_editor, null, null, null);
          }
          catch (Exception ex)
          {
            // Service errors are shown to the user instead of propagating into the designer.
            MessageBox.Show(ex.Message, "Microsoft Visual Studio");
          }
        }
      }
    }

    // This method sets the passed property of the designed object to the passed value
    internal void SetEditorProperty(string memberName, object value)
    {
      if (_editor != null)
      {
        // Without a change service, for example when the control is unsited, the property is not
        // set at all.
        if (HasChangeService())
        {
          try
          {
            // Setting the value through TypeDescriptor applies designer-shadowed properties. An
            // unknown name sets nothing, and exceptions from the setter are ignored.
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(_editor)[memberName];
            if (descriptor != null)
            {
              if (_editor != null)
                descriptor.SetValue(_editor, value);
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
      _editor.ShowAboutBox();
    }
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
        // The action list is built once and reused.
        if (_actionLists == null)
        {
          _actionLists = new DesignerActionListCollection();
          _actionLists.Add(new C1ExpressionEditorActionList(this));
        }
        return _actionLists;
      }
    }

#endregion
  }

  #region C1ExpressionEditorActionList

  /// <summary>
  /// Smart tag for the editor. Getters read the control directly, and setters go through the
  /// designer so the change is recorded.
  /// </summary>
  class C1ExpressionEditorActionList : DesignerActionList
  {
    private DesignerActionUIService _designerActionUIservice = null;
    private C1ExpressionEditorDesigner _designer;
    private C1ExpressionEditor _editor;
    private DesignerActionItemCollection _actions;

    public C1ExpressionEditorActionList(C1ExpressionEditorDesigner designer)
       : base(designer.Component)
    {
      _designer = designer;

      _editor = designer.Component as C1ExpressionEditor;

      _designerActionUIservice = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
    }

    /// <summary>
    /// Gets or sets the specific list in a DataSource object.
    /// </summary>
    [Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(UITypeEditor))]
    public string DataMember
    {
      get { return _editor.DataMember; }
      set { _designer.SetEditorProperty("DataMember", value); }
    }

    /// <summary>
    /// Gets or sets the object used as the data source.
    /// </summary>
    [AttributeProvider(typeof(IListSource))]
    public object DataSource
    {
      get { return _editor.DataSource; }
      set { _designer.SetEditorProperty("DataSource", value); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether to underline errors.
    /// </summary>
    public bool UnderlineErrors
    {
      get { return _editor.UnderlineErrors; }
      set { _designer.SetEditorProperty("UnderlineErrors", value); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether to highlight syntax.
    /// </summary>
    public bool SyntaxHighlighting
    {
      get { return _editor.SyntaxHighlighting; }
      set { _designer.SetEditorProperty("SyntaxHighlighting", value); }
    }

    private void ShowAboutBox()
    {
      _editor.ShowAboutBox();
    }

    /// <summary>
    /// Gets the designer action items for this smart tag.
    /// </summary>
    /// <returns>A <see cref="T:System.ComponentModel.Design.DesignerActionItemCollection"/>  containing the <see cref="T:System.ComponentModel.Design.DesignerActionItem"/> objects for this smart tag.</returns>
    public override DesignerActionItemCollection GetSortedActionItems()
    {
      // Items are built once, so their captions keep the culture of the first call. Property items
      // must use the category names "Data" and "Appearance" given to the headers.
      if (_actions == null)
      {
        _actions = new DesignerActionItemCollection();

        _actions.Add(new DesignerActionHeaderItem(Localization.DesignStrings.Data, "Data"));
        _actions.Add(new DesignerActionHeaderItem(Localization.DesignStrings.Appearance, "Appearance"));

        _actions.Add(new DesignerActionPropertyItem("DataSource", Localization.DesignStrings.ChooseDataSource, "Data", Localization.DesignStrings.DataSource));
        _actions.Add(new DesignerActionPropertyItem("DataMember", Localization.DesignStrings.SetDataMember, "Data", Localization.DesignStrings.DataMember));

        _actions.Add(new DesignerActionPropertyItem("UnderlineErrors", Localization.DesignStrings.EnableUnderlineErrors, "Appearance", Localization.DesignStrings.UnderlineErrors));
        _actions.Add(new DesignerActionPropertyItem("SyntaxHighlighting", Localization.DesignStrings.EnableSyntaxHighlighting, "Appearance", Localization.DesignStrings.SyntaxHighlighting));

        // The method item resolves the private ShowAboutBox by name, so renaming that method
        // breaks the item.
        _actions.Add(new DesignerActionMethodItem(this, "ShowAboutBox", C1ExpressionEditorDesigner.GetAboutVerbText(_editor.GetType().Name)));
      }

      return _actions;
    }
  }

  #endregion
}
