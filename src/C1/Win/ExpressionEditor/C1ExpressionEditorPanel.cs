using C1.Framework;
using C1.Util.Licensing;
using C1.Win.C1Themes;
using C1.Win.C1Themes.Shared;
using C1.Win.ExpressionEditor.Localization;
using C1.Win.ExpressionEditor.Model;
using C1.Win.ExpressionEditor.UI;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

namespace C1.Win.ExpressionEditor;

/// <summary>
/// Represents a control that provides <see cref="P:C1.Win.ExpressionEditor.C1ExpressionEditorPanel.ExpressionEditor" /> by panel of
///  useful tools. It provides a list of predefined and dynamic elements that can
///  be used in expression.
/// </summary>
[C1AboutName("C1.Win.ExpressionEditor.C1ExpressionEditorPanel")]
[LicenseProvider(typeof(LicenseProvider))]
[C1Description("C1ExpressionEditorPanel", "Represents a control that provides C1ExpressionEditor by panel of useful tools. It provides a list of predefined and dynamic elements that can be used in expression.")]
[ToolboxItem(true)]
[ToolboxBitmap(typeof(C1ExpressionEditorPanel), "C1ExpressionEditorPanel.png")]
[Designer(typeof(C1.Win.ExpressionEditor.Design.C1ExpressionEditorPanelDesigner))]
public class C1ExpressionEditorPanel : Control, ISupportInitialize, IC1ThemeControl
{
	private C1ExpressionEditor editor;

	private XView view;

	private PanelElement panelElement;

	private ExpressionEditorThemeProvider themeProvider;

	private PanelModel model;

	/// <summary>
	/// Initializes a new instance of the <see cref="T:C1.Win.ExpressionEditor.C1ExpressionEditorPanel" /> class.
	/// </summary>
	public C1ExpressionEditorPanel()
		: this(isC1Licensed: true)
	{
	}

	/// <summary>Initializes a new instance of the <see cref="T:C1.Win.ExpressionEditor.C1ExpressionEditorPanel" /> class by passed  <paramref name="runtimeKey" /> value.</summary>
	/// <param name="runtimeKey">A runtime key to be used when initializing the control.</param>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public C1ExpressionEditorPanel(string runtimeKey)
		: this(isC1Licensed: false)
	{
		// Validates against the runtime key, using the assembly that called this constructor.
		ProviderInfo.Validate(typeof(C1ExpressionEditorPanel), this, Assembly.GetCallingAssembly(), runtimeKey);
	}

	/// <summary>
	/// Shared constructor. The view is built before license validation, and mouse events are hooked
	/// last. When isC1Licensed is false, validation is left to the runtime-key constructor, which
	/// runs after this one.
	/// </summary>
	internal C1ExpressionEditorPanel(bool isC1Licensed)
	{
		CreateView();
		if (isC1Licensed)
		{
			ProviderInfo.Validate(typeof(C1ExpressionEditorPanel), this);
		}
		SubscribeViewEvents();
	}

	/// <summary>Cleans up any resources being used.</summary>
	/// <param name="disposing">true if should to release managed resources and unmanaged resources; false if should to release only unmanaged resources.</param>
	protected override void Dispose(bool disposing)
	{
		// Managed cleanup runs only when disposing. The theme handler is detached before the
		// provider is disposed. Nulling the fields makes a second Dispose skip them.
		if (disposing)
		{
			if (themeProvider != null)
			{
				themeProvider.PropertyChanged -= OnThemePropertyChanged;
				themeProvider.Dispose();
				themeProvider = null;
			}
			if (model != null)
			{
				model.Dispose();
				model = null;
			}
			UnsubscribeViewEvents();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Model and theme provider must exist before the PanelElement that takes both. This runs
	/// before SubscribeViewEvents, which needs the view.
	/// </summary>
	private void CreateView()
	{
		model = new PanelModel();
		themeProvider = new ExpressionEditorThemeProvider(this);
		panelElement = new PanelElement(model, themeProvider);
		view = new XView
		{
			Dock = DockStyle.Fill,
			BorderStyle = BorderStyle.None,
			AutoSizeElement = AutoSizeElement.Both,
			ScrollBars = ScrollBars.None,
			HandleElementFocus = true
		};
		Controls.Add(view);
		view.Element = panelElement;
		// From here on, every theme provider property change raises StylesChanged.
		themeProvider.PropertyChanged += OnThemePropertyChanged;
	}

	/// <summary>Occurs when a style of control is changed.</summary>
	[C1Description("C1ExpressionEditor.StylesChanged", "Occurs when theme or some style has changed.")]
	[C1Category("Appearance")]
	public event EventHandler StylesChanged;

	/// <summary>Raises the <see cref="E:C1.Win.ExpressionEditor.C1ExpressionEditorPanel.StylesChanged" /> event. This method is invoked when a style of control is changed.</summary>
	/// <param name="e">EventArgs that provides event data.</param>
	/// <remarks>
	///  <para>Typically you do not need to call this or override it in a derived class.</para>
	/// </remarks>
	protected void OnThemeChanged(EventArgs e)
	{
		if (this.StylesChanged != null)
		{
			this.StylesChanged(this, e);
		}
	}

	internal void RaiseThemeChanged()
	{
		OnThemeChanged(EventArgs.Empty);
	}

	/// <summary>Occurs when <see cref="P:C1.Win.ExpressionEditor.C1ExpressionEditorPanel.ExpressionEditor" /> property value is changed.</summary>
	[C1Description("C1ExpressionEditorPanel.EditorChanged", "Occurs when ExpressionEditor property changed.")]
	[C1Category("Appearance")]
	public event EventHandler EditorChanged;

	/// <summary>Fires the <see cref="E:C1.Win.ExpressionEditor.C1ExpressionEditorPanel.EditorChanged" /> event.</summary>
	/// <param name="e">EventArgs that provides event data.</param>
	protected void OnEditorChanged(EventArgs e)
	{
		if (this.EditorChanged != null)
		{
			this.EditorChanged(this, e);
		}
	}

	/// <summary>
	/// Gets or sets the theme and style properties affected the appearance of the <see cref="T:C1.Win.ExpressionEditor.C1ExpressionEditorPanel" />.
	/// </summary>
	[C1Category("Appearance")]
	[C1Description("C1ExpressionEditor.Theme", "Gets or sets theme.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public ExpressionEditorPanelTheme Theme
	{
		get
		{
			return themeProvider.Theme;
		}
		set
		{
			themeProvider.Theme = value;
		}
	}

	/// <summary>
	/// The theme is persisted only when it differs from its default.
	/// </summary>
	internal bool ShouldSerializeTheme()
	{
		return !themeProvider.Theme.IsDefault;
	}

	/// <summary>
	/// Resets the existing theme object in place, so the provider keeps the same instance.
	/// </summary>
	internal void ResetTheme()
	{
		themeProvider.Theme.Reset();
	}

	/// <summary>Gets expression item categories.</summary>
	[C1Category("Appearance")]
	[C1Description("C1ExpressionEditorPanel.Categories", "Gets the expression item categories.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	public ExpressionItemCategoriesCollection Categories => model.Categories;

	/// <summary>
	/// Indicates whether the <see cref="P:C1.Win.ExpressionEditor.C1ExpressionEditorPanel.Categories" /> should be persisted.
	/// </summary>
	/// <returns>True if the <see cref="P:C1.Win.ExpressionEditor.C1ExpressionEditorPanel.Categories" /> should be persisted at design time.</returns>
	protected bool ShouldSerializeCategories()
	{
		// Categories are always persisted, even when unchanged.
		return true;
	}

	/// <summary>
	/// Resets the <see cref="P:C1.Win.ExpressionEditor.C1ExpressionEditorPanel.Categories" /> to their default state.
	/// </summary>
	protected void ResetCategories()
	{
		model.ResetCategories();
	}

	/// <summary>Gets or sets the related <see cref="T:C1.Win.ExpressionEditor.C1ExpressionEditor" />.</summary>
	[C1Description("ExpressionEditorPanel.ExpressionEditor", "Gets or sets related expression editor control.")]
	[C1Category("Data")]
	public C1ExpressionEditor ExpressionEditor
	{
		get
		{
			return editor;
		}
		set
		{
			// Assigning the same reference does nothing and raises no event. Assigning null still
			// raises EditorChanged but leaves the model's engine as it was.
			if (editor != value)
			{
				editor = value;
				if (editor != null)
				{
					// The model reads the editor's engine, so the editor must be fully constructed
					// before it is assigned here.
					model.SetEngine(editor.Engine);
				}
				OnEditorChanged(EventArgs.Empty);
			}
		}
	}

	/// <summary>Shows information about the component.</summary>
	public void ShowAboutBox()
	{
		ProviderInfo.ShowAboutBox(this);
	}

	/// <summary>
	/// The view fills the panel, so mouse input lands on the view. These forwards make the panel's
	/// own mouse events fire for handlers attached to it.
	/// </summary>
	private void SubscribeViewEvents()
	{
		view.MouseDown += OnViewMouseDown;
		view.MouseClick += OnViewMouseClick;
		view.MouseDoubleClick += OnViewMouseDoubleClick;
		view.MouseEnter += OnViewMouseEnter;
		view.MouseHover += OnViewMouseHover;
		view.MouseLeave += OnViewMouseLeave;
		view.MouseUp += OnViewMouseUp;
		view.MouseWheel += OnViewMouseWheel;
	}

	/// <summary>
	/// Must detach exactly the handlers attached in SubscribeViewEvents.
	/// </summary>
	private void UnsubscribeViewEvents()
	{
		view.MouseDown -= OnViewMouseDown;
		view.MouseClick -= OnViewMouseClick;
		view.MouseDoubleClick -= OnViewMouseDoubleClick;
		view.MouseEnter -= OnViewMouseEnter;
		view.MouseHover -= OnViewMouseHover;
		view.MouseLeave -= OnViewMouseLeave;
		view.MouseUp -= OnViewMouseUp;
		view.MouseWheel -= OnViewMouseWheel;
	}

	private void OnViewMouseDoubleClick(object sender, MouseEventArgs e)
	{
		OnMouseDoubleClick(e);
	}

	private void OnViewMouseClick(object sender, MouseEventArgs e)
	{
		OnMouseClick(e);
	}

	private void OnViewMouseDown(object sender, MouseEventArgs e)
	{
		OnMouseDown(e);
	}

	private void OnViewMouseWheel(object sender, MouseEventArgs e)
	{
		OnMouseWheel(e);
	}

	private void OnViewMouseUp(object sender, MouseEventArgs e)
	{
		OnMouseUp(e);
	}

	private void OnViewMouseLeave(object sender, EventArgs e)
	{
		OnMouseLeave(e);
	}

	private void OnViewMouseHover(object sender, EventArgs e)
	{
		OnMouseHover(e);
	}

	private void OnViewMouseEnter(object sender, EventArgs e)
	{
		OnMouseEnter(e);
	}

	private void OnThemePropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		RaiseThemeChanged();
	}

	/// <summary>
	///  Gets the default size of the control, a <see cref="T:System.Drawing.Size" />.
	/// </summary>
	protected override Size DefaultSize
	{
		get
		{
			return new Size(430, 250);
		}
	}

	/// <summary>Called when the <see cref="P:System.Windows.Forms.Control.RightToLeft" /> property of the control is changed.</summary>
	/// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
	protected override void OnRightToLeftChanged(EventArgs e)
	{
		// Both the hosted view and the element follow the panel. The element takes a bool: only
		// RightToLeft.Yes maps to true.
		base.OnRightToLeftChanged(e);
		view.RightToLeft = RightToLeft;
		panelElement.RightToLeft = RightToLeft == RightToLeft.Yes;
	}

	/// <summary>
	/// Brackets designer initialization so categories added during deserialization are sorted once
	/// in EndInit, not after each addition.
	/// </summary>
	public virtual void BeginInit()
	{
		Categories.BeginSort();
	}

	public virtual void EndInit()
	{
		Categories.EndSort(DesignMode);
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public void ThemeChanged(object newTheme)
	{
		// Passes an externally supplied theme straight to the provider. Any resulting property
		// change raises StylesChanged.
		themeProvider.ApplyTheme(newTheme);
	}
}
