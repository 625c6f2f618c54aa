/*
 * Provides design-time support for the non-visual expression editor collection component,
 * following the same pattern as the control designers but based on ComponentDesigner. Initialize
 * stores the collection and adds an About verb. ActionLists lazily builds a smart-tag list
 * exposing DataSource and DataMember. Reads in that list come from the collection directly. Writes
 * go to SetEditorProperty, which sets the value through the collection's property descriptor and
 * then reports changing and changed through the host's change service. Initialize has to run
 * before anything else, since the stored collection is used everywhere.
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
  /// Designer for <see cref="C1.Win.ExpressionEditor.ExpressionEditorCollection"/>.
  /// </summary>
  public class ExpressionEditorCollectionDesigner : ComponentDesigner
  {
    private ExpressionEditorCollection _collection;
    private DesignerActionListCollection _actionLists;

    #region ExpressionEditorCollectionDesigner

    /// <summary>
    /// Performs designer initialization.
    /// </summary>
    /// <param name="component">Specifies the component for which the designer is initialized.</param>
    public override void Initialize(IComponent component)
    {
      base.Initialize(component);

      // Only null is rejected here; any other component is accepted, and the as cast below leaves
      // _collection null for a component of another type.
      if (component == null)
        throw new ArgumentException();

      _collection = component as ExpressionEditorCollection;

      // The verb caption uses the runtime type name, e.g. "About ExpressionEditorCollection" with
      // the default format "About {0}".
      Verbs.Add(new DesignerVerb(GetAboutVerbText(_collection.GetType().Name), OnAboutVerb));
    }

    #endregion

    #region helper methods

    /// <summary>
    /// Used as a gate by SetEditorProperty: without a site offering IComponentChangeService no
    /// smart-tag write is applied.
    /// </summary>
    internal bool HasChangeService()
    {
      if (_collection != null && _collection.Site != null && _collection.Site.GetService(typeof(IComponentChangeService)) != null)
      {
        return true;
      }
      return false;
    }

    // Should notify the Designer Host to Update
    internal void NotifyComponentChanged()
    {
      if (_collection != null && _collection.Site != null)
      {
        IComponentChangeService service = (IComponentChangeService)_collection.Site.GetService(typeof(IComponentChangeService));

        if (service != null)
        {
          try
          {
            // Changing is raised before Changed; null member and values describe a change to the
            // whole component.
            service.OnComponentChanging(_collection, null);
            service.OnComponentChanged(_collection, null, null, null);
          }
          catch (Exception ex)
          {
            // Errors from the change service are shown to the user instead of propagating out of
            // the smart-tag setter.
            MessageBox.Show(ex.Message, "Microsoft Visual Studio");
          }
        }
      }
    }

    // This method sets the passed property of the designed object to the passed value
    internal void SetEditorProperty(string memberName, object value)
    {
      if (_collection != null)
      {
        if (HasChangeService())
        {
          try
          {
            // Lookup is by property name; an unknown name gives null, so neither the write nor the
            // notification happens.
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(_collection)[memberName];
            if (descriptor != null)
            {
              if (_collection != null)
                descriptor.SetValue(_collection, value);
              // The change is reported after the value is written so the host observes the new
              // state.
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
      _collection.ShowAboutBox();
    }
    /// <summary>
    /// Static, so the caption can be built without a designer instance.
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
        // Created once on first access and then reused.
        if (_actionLists == null)
        {
          _actionLists = new DesignerActionListCollection();
          _actionLists.Add(new ExpressionEditorCollectionActionList(this));
        }
        return _actionLists;
      }
    }

#endregion
  }

  #region ExpressionEditorCollectionActionList

  /// <summary>
  /// Smart-tag list for the collection; its property names must match those of the collection
  /// because writes are routed by name.
  /// </summary>
  class ExpressionEditorCollectionActionList : DesignerActionList
  {
    private DesignerActionUIService _designerActionUIservice = null;
    private ExpressionEditorCollectionDesigner _designer;
    private ExpressionEditorCollection _collection;
    private DesignerActionItemCollection _actions;

    public ExpressionEditorCollectionActionList(ExpressionEditorCollectionDesigner designer)
       : base(designer.Component)
    {
      _designer = designer;

      _collection = designer.Component as ExpressionEditorCollection;

      _designerActionUIservice = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
    }

    /// <summary>
    /// Gets or sets the specific list in a DataSource object.
    /// </summary>
    [Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(UITypeEditor))]
    public string DataMember
    {
      get { return _collection.DataMember; }
      // The value goes through the designer so the write is recorded by the change service rather
      // than set directly.
      set { _designer.SetEditorProperty("DataMember", value); }
    }

    /// <summary>
    /// Gets or sets the object used as the data source.
    /// </summary>
    [AttributeProvider(typeof(IListSource))]
    public object DataSource
    {
      get { return _collection.DataSource; }
      // Same routing as DataMember; the string must equal the collection's property name.
      set { _designer.SetEditorProperty("DataSource", value); }
    }

    private void ShowAboutBox()
    {
      _collection.ShowAboutBox();
    }

    /// <summary>
    /// Gets the designer action items for this smart tag.
    /// </summary>
    /// <returns>A <see cref="T:System.ComponentModel.Design.DesignerActionItemCollection"/>  containing the <see cref="T:System.ComponentModel.Design.DesignerActionItem"/> objects for this smart tag.</returns>
    public override DesignerActionItemCollection GetSortedActionItems()
    {
      // Built on first request and cached; later calls return the same items.
      if (_actions == null)
      {
        _actions = new DesignerActionItemCollection();

        _actions.Add(new DesignerActionHeaderItem(Localization.DesignStrings.Data, "Data"));
        // Items show in the order added, so Data Source is listed before Data Member within the
        // Data group.
        _actions.Add(new DesignerActionPropertyItem("DataSource", Localization.DesignStrings.ChooseDataSource, "Data", Localization.DesignStrings.DataSource));
        _actions.Add(new DesignerActionPropertyItem("DataMember", Localization.DesignStrings.SetDataMember, "Data", Localization.DesignStrings.DataMember));

        // The editor designer's caption helper formats the same text as this class's own
        // GetAboutVerbText.
        _actions.Add(new DesignerActionMethodItem(this, "ShowAboutBox", C1ExpressionEditorDesigner.GetAboutVerbText(_collection.GetType().Name)));
      }

      return _actions;
    }
  }

  #endregion
}
