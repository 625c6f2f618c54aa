using C1.Util.Licensing;
using C1.Win.C1Themes.Shared;
using C1.Win.ExpressionEditor.Localization;
using C1.Win.ExpressionEditor.UI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace C1.Win.ExpressionEditor;

/// <summary>
/// Represent the Form that can be opened to edit the Expressions
/// </summary>
public class ExpressionEditorForm : Form, IC1ThemeControl
{
	private bool themePending;

	private object theme;

	private bool isC1Licensed;

	private bool showApplyButton = true;

	private IContainer components;

	private C1ExpressionEditor c1ExpressionEditor1;

	private Splitter splitter1;

	private Panel panel1;

	private Button button2;

	private Button button1;

	private Splitter splitter2;

	private C1ExpressionEditorPanel c1ExpressionEditorPanel1;

	private Button button3;

	/// <summary>
	///  Creates a new instance of the <see cref="T:C1.Win.ExpressionEditor.ExpressionEditorForm" /> class.
	/// </summary>
	public ExpressionEditorForm()
		: this(c1Licensed: true)
	{
	}

	/// <summary>Initializes a new instance of the <see cref="T:C1.Win.ExpressionEditor.ExpressionEditorForm" /> class by passed  <paramref name="runtimeKey" /> value.</summary>
	/// <param name="runtimeKey">A runtime key to be used when initializing the control.</param>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public ExpressionEditorForm(string runtimeKey)
		: this(c1Licensed: false)
	{
		// Validates against the runtime key, using the assembly that called this constructor.
		ProviderInfo.Validate(typeof(C1ExpressionEditor), this, Assembly.GetCallingAssembly(), runtimeKey);
	}

	/// <summary>
	/// The flag is stored before InitializeComponent because the child editor and panel are
	/// constructed with it. Localization runs after the controls exist.
	/// </summary>
	internal ExpressionEditorForm(bool c1Licensed)
	{
		isC1Licensed = c1Licensed;
		InitializeComponent();
		C1.Win.Localization.StringsManager.LocalizeControl(typeof(DesignStrings), this, "Forms.ExpressionEditorForm");
	}

	/// <summary>
	/// Gets or sets the expression that is editing.
	/// </summary>
	/// 			
	/// <remarks>
	/// This expression can be <see langword="null" /> because if you delete the expression or remove all the spaces from the editor, the expression
	///  property will have null value assigned.
	/// </remarks>
	public string Expression
	{
		get
		{
			return c1ExpressionEditor1.Expression;
		}
		set
		{
			c1ExpressionEditor1.Expression = value;
		}
	}

	/// <summary>
	/// Gets or sets the datasource to use to help formulate the expression. The <see cref="P:C1.Win.ExpressionEditor.ExpressionEditorForm.DataMember" />
	/// property should also be set for an accurate result.
	/// </summary>
	/// <remarks>
	/// The <see cref="P:C1.Win.ExpressionEditor.ExpressionEditorForm.DataSource" />, <see cref="P:C1.Win.ExpressionEditor.ExpressionEditorForm.DataMember" />,  <see cref="P:C1.Win.ExpressionEditor.ExpressionEditorForm.Expression" /> or <see cref="P:System.Windows.Forms.Form.Text" />, <see cref="P:C1.Win.ExpressionEditor.ExpressionEditorForm.ShowApplyButton" />
	/// properties can be used to intilaise the <see cref="T:C1.Win.ExpressionEditor.ExpressionEditorForm" /> for the editing purpose.
	/// </remarks>
	public object DataSource
	{
		get
		{
			return c1ExpressionEditor1.DataSource;
		}
		set
		{
			c1ExpressionEditor1.DataSource = value;
		}
	}

	/// <summary>
	/// Gets or sets the datamember to use to help formulate the expression. <see cref="P:C1.Win.ExpressionEditor.ExpressionEditorForm.DataSource" />
	///  should also be set for an accurate result.
	/// </summary>
	public string DataMember
	{
		get
		{
			return c1ExpressionEditor1.DataMember;
		}
		set
		{
			c1ExpressionEditor1.DataMember = value;
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether to show Apply Button in <see cref="T:C1.Win.ExpressionEditor.ExpressionEditorForm" /> at editing time or not.
	/// </summary>
	[DefaultValue(true)]
	public bool ShowApplyButton
	{
		get
		{
			return showApplyButton;
		}
		set
		{
			button3.Visible = showApplyButton = value;
		}
	}

	internal Point? OpenLocation { get; set; }

	/// <summary>
	/// Occurs when Expression property is changed from <see cref="T:C1.Win.ExpressionEditor.ExpressionEditorForm" />
	/// </summary>
	public event EventHandler Apply;

	/// <summary>
	/// Fires the <see cref="E:C1.Win.ExpressionEditor.ExpressionEditorForm.Apply" /> event from the <see cref="T:C1.Win.ExpressionEditor.ExpressionEditorForm" />
	/// </summary>
	protected void OnApply()
	{
		this.Apply?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>
	/// Restores the form to its initial state.
	/// </summary>
	public void Reset()
	{
		Editor.ResetEngine();
		Text = "";
		// Apply button returns to its default of visible.
		ShowApplyButton = true;
		Expression = null;
		DataMember = null;
		DataSource = null;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public void ThemeChanged(object theme)
	{
		// While hidden, a changed theme stays pending and is applied in OnShown.
		CurrentTheme = theme;
		if (Visible)
		{
			ApplyTheme();
		}
	}

	internal C1ExpressionEditor Editor
	{
		get
		{
			return c1ExpressionEditor1;
		}
	}

	private void button1_Click(object sender, EventArgs e)
	{
		DialogResult = DialogResult.OK;
		Close();
	}

	private void button2_Click(object sender, EventArgs e)
	{
		DialogResult = DialogResult.Cancel;
		Close();
	}

	private void button3_Click(object sender, EventArgs e)
	{
		OnApply();
	}

	private void ApplyTheme()
	{
		// themePending is set only when CurrentTheme changes, so repeated calls with the same
		// theme do no work.
		if (!themePending)
		{
			return;
		}
		ThemeReader themeProvider = null;
		Color color = SystemColors.Control;
		if (CurrentTheme != null)
		{
			themeProvider = new ThemeReader(CurrentTheme);
			// The button panel's background color from the theme becomes the form's back color.
			color = BaseStyle.GetDisplayColor(ThemeLookup.GetValue(themeProvider, "C1ExpressionEditor\\C1ExpressionEditorPanelStyles\\ButtonPanel\\Background", null));
			if (themeProvider.HasValue("BaseThemeProperties\\DefaultFont"))
			{
				Font = themeProvider.GetFont("BaseThemeProperties\\DefaultFont");
			}
			else
			{
				ResetFont();
			}
			// A form does not accept a transparent back color, so the system control color is used
			// instead.
			BackColor = ((color != Color.Transparent) ? color : SystemColors.Control);
			themeProvider.ApplyThemeToObject(panel1);
			themeProvider.ApplyThemeToObject(button1);
			themeProvider.ApplyThemeToObject(button2);
			themeProvider.ApplyThemeToObject(button3);
			themeProvider.ApplyThemeToObject(splitter1);
			themeProvider.ApplyThemeToObject(splitter2);
		}
		else
		{
			// A null theme returns the form and its own controls to ambient font and colors.
			ResetControlStyle(this);
			ResetControlStyle(panel1);
			ResetControlStyle(button1);
			ResetControlStyle(button2);
			ResetControlStyle(button3);
			ResetControlStyle(splitter1);
			ResetControlStyle(splitter2);
		}
		// The editor and panel receive the theme in both branches, including null.
		c1ExpressionEditor1.ThemeChanged(CurrentTheme);
		c1ExpressionEditorPanel1.ThemeChanged(CurrentTheme);
		themePending = false;
	}

	private void ResetControlStyle(Control control)
	{
		control.ResetFont();
		control.ResetForeColor();
		control.ResetBackColor();
	}

	private object CurrentTheme
	{
		get
		{
			return theme;
		}
		set
		{
			// Reference comparison; only a different object marks the theme as pending.
			if (theme != value)
			{
				theme = value;
				themePending = true;
			}
		}
	}

	/// <summary>OnShown is overridden to set the theme of the ExpressionEditorForm</summary>
	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		// Places the form a third of its width left of and a quarter of its height above
		// OpenLocation, clamped to the primary screen. For example, a 450x325 form opened at
		// (1900, 50) on a 1920-wide screen goes to (1750, -31), which is clamped to (1470, 0).
		if (OpenLocation.HasValue)
		{
			Size size = Screen.PrimaryScreen.Bounds.Size;
			Point location = new Point(OpenLocation.Value.X - base.Width / 3, OpenLocation.Value.Y - base.Height / 4);
			if (location.X < 0)
			{
				location.X = 0;
			}
			if (location.Y < 0)
			{
				location.Y = 0;
			}
			if (location.X + base.Width > size.Width)
			{
				location.X = size.Width - base.Width;
			}
			if (location.Y + base.Height > size.Height)
			{
				location.Y = size.Height - base.Height;
			}
			Location = location;
		}
		Editor.Focus();
		if (themePending)
		{
			ApplyTheme();
		}
	}

	/// <summary>Releases the resources used by the <see cref="T:C1.Win.ExpressionEditor.ExpressionEditorForm" />.</summary>
	protected override void Dispose(bool disposing)
	{
		// components can be null, since InitializeComponent never creates it.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		c1ExpressionEditor1 = new C1ExpressionEditor(isC1Licensed);
		splitter1 = new Splitter();
		panel1 = new Panel();
		button3 = new Button();
		button2 = new Button();
		button1 = new Button();
		splitter2 = new Splitter();
		c1ExpressionEditorPanel1 = new C1ExpressionEditorPanel(isC1Licensed);
		panel1.SuspendLayout();
		SuspendLayout();
		c1ExpressionEditor1.DataSource = null;
		c1ExpressionEditor1.Dock = DockStyle.Top;
		c1ExpressionEditor1.Location = new Point(0, 0);
		c1ExpressionEditor1.Name = "c1ExpressionEditor1";
		c1ExpressionEditor1.Size = new Size(420, 60);
		c1ExpressionEditor1.TabIndex = 0;
		c1ExpressionEditor1.Text = "c1ExpressionEditor1";
		splitter1.Dock = DockStyle.Top;
		splitter1.Location = new Point(0, 60);
		splitter1.Name = "splitter1";
		splitter1.Size = new Size(420, 3);
		splitter1.TabIndex = 1;
		splitter1.TabStop = false;
		panel1.Controls.Add(button3);
		panel1.Controls.Add(button2);
		panel1.Controls.Add(button1);
		panel1.Dock = DockStyle.Bottom;
		panel1.Location = new Point(0, 250);
		panel1.MinimumSize = new Size(0, 36);
		panel1.Name = "panel1";
		panel1.Size = new Size(436, 36);
		panel1.TabIndex = 2;
		panel1.TabStop = false;
		button3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		button3.FlatStyle = FlatStyle.Flat;
		button3.Location = new Point(196, 9);
		button3.Name = "button3";
		button3.Size = new Size(75, 23);
		button3.TabIndex = 2;
		button3.Text = Localization.DesignStrings.Apply;
		button3.UseVisualStyleBackColor = true;
		button3.Click += button3_Click;
		button2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		button2.FlatStyle = FlatStyle.Flat;
		button2.Location = new Point(358, 9);
		button2.Name = "button2";
		button2.Size = new Size(75, 23);
		button2.TabIndex = 1;
		button2.Text = Localization.DesignStrings.Cancel;
		button2.UseVisualStyleBackColor = true;
		button2.Click += button2_Click;
		button1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		button1.FlatStyle = FlatStyle.Flat;
		button1.Location = new Point(277, 9);
		button1.Name = "button1";
		button1.Size = new Size(75, 23);
		button1.TabIndex = 0;
		button1.Text = Localization.DesignStrings.OK;
		button1.UseVisualStyleBackColor = true;
		button1.Click += button1_Click;
		splitter2.Dock = DockStyle.Bottom;
		splitter2.Enabled = false;
		splitter2.Location = new Point(0, 247);
		splitter2.Name = "splitter2";
		splitter2.Size = new Size(420, 3);
		splitter2.TabIndex = 3;
		splitter2.TabStop = false;
		c1ExpressionEditorPanel1.Dock = DockStyle.Fill;
		c1ExpressionEditorPanel1.ExpressionEditor = this.c1ExpressionEditor1;
		c1ExpressionEditorPanel1.Location = new Point(0, 63);
		c1ExpressionEditorPanel1.Name = "c1ExpressionEditorPanel1";
		c1ExpressionEditorPanel1.Size = new Size(420, 184);
		c1ExpressionEditorPanel1.TabIndex = 4;
		c1ExpressionEditorPanel1.Text = "c1ExpressionEditorPanel1";
		base.AutoScaleDimensions = new SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.ClientSize = new Size(420, 286);
		base.Controls.Add(c1ExpressionEditorPanel1);
		base.Controls.Add(splitter2);
		base.Controls.Add(panel1);
		base.Controls.Add(splitter1);
		base.Controls.Add(c1ExpressionEditor1);
		base.MinimumSize = new Size(450, 325);
		base.Name = "ExpressionEditorForm";
		panel1.ResumeLayout(false);
		ResumeLayout(false);
	}
}
