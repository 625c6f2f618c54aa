using C1.Util.Licensing;
using C1.Win.ExpressionEditor.Localization;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.ExpressionEditor;

/// <summary>
/// Represents a component that holds expression editors and gives them all one data source.
/// </summary>
[C1AboutName("C1.Win.ExpressionEditor.ExpressionEditorCollection")]
[LicenseProvider(typeof(LicenseProvider))]
[C1Description("ExpressionEditorCollection", "Represents a component that holds expression editors and gives them all one data source.")]
[ToolboxItem(true)]
[Designer(typeof(C1.Win.ExpressionEditor.Design.ExpressionEditorCollectionDesigner))]
public class ExpressionEditorCollection : Component
{
	private object dataSource;

	private string dataMember;

	/// <summary>Initializes a new instance of the <see cref="T:C1.Win.ExpressionEditor.ExpressionEditorCollection" /> class.</summary>
	public ExpressionEditorCollection()
	{
		Editors = new EditorList(this);
		ProviderInfo.Validate(typeof(ExpressionEditorCollection), this);
	}

	/// <summary>Gets the editors; each one added takes the collection's data source.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public Collection<C1ExpressionEditor> Editors { get; private set; }

	/// <summary>Gets or sets the object used as the data source of every editor.</summary>
	[C1Category("Data")]
	[C1Description("ExpressionEditorCollection.DataSource", "Gets or sets the object used as the data source.")]
	[AttributeProvider(typeof(IListSource))]
	[DefaultValue(null)]
	public object DataSource
	{
		get { return dataSource; }
		set
		{
			dataSource = value;
			foreach (C1ExpressionEditor editor in Editors)
				editor.DataSource = value;
			dataMember = HasList(value, dataMember) ? dataMember : null;
		}
	}

	/// <summary>Gets or sets the specific list in the DataSource object.</summary>
	[C1Category("Data")]
	[C1Description("ExpressionEditorCollection.DataMember", "Gets or sets the specific list in a DataSource object.")]
	[Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
	[DefaultValue(null)]
	public string DataMember
	{
		get { return dataMember; }
		set
		{
			if (!HasList(dataSource, value))
				throw new ArgumentException(Strings.Errors.DataMemberNotExist, "DataMember");
			foreach (C1ExpressionEditor editor in Editors)
				editor.DataMember = value;
			dataMember = value;
		}
	}

	// A data member that the new source lacks is dropped, as the editors do.
	private static bool HasList(object source, string member)
	{
		try { ListBindingHelper.GetList(source, member); return true; }
		catch (ArgumentException) { return false; }
	}

	/// <summary>Shows information about the component.</summary>
	public void ShowAboutBox()
	{
		ProviderInfo.ShowAboutBox(this);
	}

	private class EditorList : Collection<C1ExpressionEditor>
	{
		private readonly ExpressionEditorCollection owner;

		public EditorList(ExpressionEditorCollection owner)
		{
			this.owner = owner;
		}

		protected override void InsertItem(int index, C1ExpressionEditor item)
		{
			item.DataSource = owner.dataSource;
			item.DataMember = owner.dataMember;
			base.InsertItem(index, item);
		}
	}
}
