using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Resources;
using C1.Win.Localization;

namespace C1.Win.ExpressionEditor.Localization
{
  #region Attributes
  /// <summary>
  /// Makes property descriptions resolve through DesignStrings, with the given text used when no
  /// localized entry exists.
  /// </summary>
  [global::System.AttributeUsage(global::System.AttributeTargets.All)]
  internal class C1DescriptionAttribute : C1.Win.Localization.C1DescriptionAttribute
  {
    public C1DescriptionAttribute(string key, string description)
      : base(typeof(DesignStrings), key, description)
    {
    }
  }
  [global::System.AttributeUsage(global::System.AttributeTargets.All)]
  internal class C1CategoryAttribute : C1.Win.Localization.C1CategoryAttribute
  {
    public C1CategoryAttribute(string categoryName)
      : base(typeof(DesignStrings), categoryName)
    {
    }

    public C1CategoryAttribute(string key, string categoryName)
      : base(typeof(DesignStrings), key, categoryName)
    { 
    }
  }
  #endregion

  #region DesignStrings
  /// <summary>
  /// Hidden from IntelliSense; the class serves the designer strings.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public static class DesignStrings
  {
    //----------------------------
    // General properties
    private static ResourceManager _rm;
    private static System.Globalization.CultureInfo _ci;

    public static ResourceManager ResourceManager
    {
      get { return _rm; }
      set { _rm = value;}
    }

    /// <summary>
    /// The culture is read once on first access and cached, so a later change of CurrentUICulture
    /// does not affect it.
    /// </summary>
    public static System.Globalization.CultureInfo UICulture
    {
      get
      {
        if (_ci == null)
          _ci = System.Globalization.CultureInfo.CurrentUICulture;
        return _ci;
      }
    }
    //----------------------------

    #region string properties
    /// <summary>Looks up a localized string similar to Assembly C1.Win.ExpressionEditor{0} was not found, please, install the nuget package or add the assembly to the project references..</summary>
    public static string AssemblyNotFound
    {
      // Each getter passes its own MethodBase to StringsManager along with the English text, so
      // renaming a property changes which method is passed. {0} is filled in by the caller.
      get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Assembly C1.Win.ExpressionEditor{0} was not found, please, install the nuget package or add the assembly to the project references."); }
    }
    /// <summary>Looks up a localized string similar to Gets or sets a value indicating whether to underline errors..</summary>
    public static string UnderlineErrors
    {
      get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Gets or sets a value indicating whether to underline errors."); }
    }
    /// <summary>Looks up a localized string similar to Gets or sets a value indicating whether to highlight syntax..</summary>
    public static string SyntaxHighlighting
    {
      get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Gets or sets a value indicating whether to highlight syntax."); }
    }
    /// <summary>Looks up a localized string similar to Gets or sets the object used as the data source..</summary>
    public static string DataSource
    {
      get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Gets or sets the object used as the data source."); }
    }
    /// <summary>Looks up a localized string similar to Gets or sets the specific list in a DataSource object..</summary>
    public static string DataMember
    {
      get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Gets or sets the specific list in a DataSource object."); }
    }
    /// <summary>Looks up a localized string similar to DataSource.</summary>
    public static string DataSourceName
    {
      get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "DataSource"); }
    }
    /// <summary>Looks up a localized string similar to DataMember.</summary>
    public static string DataMemberName
    {
      get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "DataMember"); }
    }
    /// <summary>Looks up a localized string similar to Gets or sets related expression editor control..</summary>
    public static string ExpressionEditor
    {
      get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Gets or sets related expression editor control."); }
    }
    /// <summary>Looks up a localized string similar to Reset categories.</summary>
    public static string ResetCategories
    {
      get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Reset categories"); }
    }
    /// <summary>Looks up a localized string similar to Choose Data Source.</summary>
    public static string ChooseDataSource
    {
      get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Choose Data Source"); }
    }
    /// <summary>Looks up a localized string similar to Set Data Member.</summary>
    public static string SetDataMember
    {
      get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Set Data Member"); }
    }
    /// <summary>Looks up a localized string similar to Enable Underline Errors.</summary>
    public static string EnableUnderlineErrors
    {
      get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Enable Underline Errors"); }
    }
    /// <summary>Looks up a localized string similar to Enable Syntax Highlighting.</summary>
    public static string EnableSyntaxHighlighting
    {
      get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Enable Syntax Highlighting"); }
    }
    /// <summary>Looks up a localized string similar to Choose C1ExpressionEditor.</summary>
    public static string ChooseExpressionEditor
    {
      get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Choose C1ExpressionEditor"); }
    }
    /// <summary>Looks up a localized string similar to ExpressionCategories collection editor..</summary>
    public static string ExpressionItemCategoriesCollectionUITypeEditor
    {
      get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "ExpressionCategories collection editor."); }
    }
    /// <summary>Looks up a localized string similar to About {0}.</summary>
    public static string StrAboutVerbCaption
    {
      // {0} receives the runtime type name of the designed component.
      get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "About {0}"); }
    }
    /// <summary>Looks up a localized string similar to Data.</summary>
    public static string Data
    {
      get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Data"); }
    }
    /// <summary>Looks up a localized string similar to Appearance.</summary>
    public static string Appearance
    {
      get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Appearance"); }
    }
    /// <summary>Looks up a localized string similar to OK.</summary>
    public static string OK
    {
      get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "OK"); }
    }
    /// <summary>Looks up a localized string similar to Cancel.</summary>
    public static string Cancel
    {
      get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Cancel"); }
    }
    /// <summary>Looks up a localized string similar to Apply.</summary>
    public static string Apply
    {
      get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Apply"); }
    }
    #endregion
  }
  #endregion

  #region Strings
  /// <summary>
  /// Runtime error messages, kept separate from the designer strings.
  /// </summary>
  public static class Strings
  {
    private static System.Resources.ResourceManager s_ResourceManager;
    public static System.Resources.ResourceManager ResourceManager
    {
      get { return s_ResourceManager; }
      set { s_ResourceManager = value;}
    }
    /// <summary>
    /// Unlike DesignStrings.UICulture, this is not cached and always follows the current thread.
    /// </summary>
    public static System.Globalization.CultureInfo UICulture
    { 
      get { return System.Globalization.CultureInfo.CurrentUICulture; }
    }

    #region Errors
    public static class Errors
    {
      /// <summary>Looks up a localized string similar to The specified dataMember does not exist within the data source..</summary>
      public static string DataMemberNotExist
      {
        get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "The specified dataMember does not exist within the data source."); }
      }
      /// <summary>Looks up a localized string similar to Can not set data source to the engine..</summary>
      public static string CantSetDataSource
      {
        get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Can not set data source to the engine."); }
      }
      /// <summary>Looks up a localized string similar to Can not found expression editor for &apos;{0}&apos; column in the collection..</summary>
      public static string EditorNotFound
      {
        // {0} is the column name.
        get { return StringsManager.GetString(MethodBase.GetCurrentMethod(), "Can not found expression editor for '{0}' column in the collection."); }
      }
    }
    #endregion
  }
  #endregion
}
