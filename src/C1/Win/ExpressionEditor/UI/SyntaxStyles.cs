/*
 * Groups the colors used to paint expression text by token kind: one error-underline color plus a
 * separate SyntaxTextStyle each for operators, functions, constants, numbers, strings and fields.
 * Every value lives in the base style's property store under its property name, and each property
 * has a ShouldSerialize/Reset pair following the naming pattern the component designer looks for
 * when deciding what to persist and how to restore defaults.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using C1.Framework;
using C1.Win.C1Themes;
using C1.Win.ExpressionEditor.Localization;
using C1.Win.ExpressionEditor.UI;

namespace C1.Win.ExpressionEditor.UI
{
	/// <summary>
	/// Provides styles for syntax
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class SyntaxStyles : C1.Win.C1Themes.BaseStyle
	{
		/// <summary>
		/// Builds the defaults: Underline starts red, and each token kind gets its own fresh
		/// SyntaxTextStyle, so no two kinds share an instance and a new object has a sub-style for
		/// every helper below to query.
		/// </summary>
		internal SyntaxStyles()
		{
			Underline = Color.Red;
            this.Operator = new SyntaxTextStyle();
            this.Function = new SyntaxTextStyle();
            this.Constant = new SyntaxTextStyle();
            this.Integer = new SyntaxTextStyle();
            this.String = new SyntaxTextStyle();
            this.Field = new SyntaxTextStyle();
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="SyntaxStyles"/> class.
        /// </summary>
        /// <param name="prototype">The prototype.</param>
        public SyntaxStyles(ExpressionEditorTheme prototype)
            : this()
        {
            // Runs after the parameterless constructor, so the six sub-styles already exist before
            // Copy is called with the prototype.
            this.Copy(prototype);
        }

		#region Properties

		/// <summary>
		/// Gets or sets error underline color.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[C1Description("SyntaxStyle.Underline", "Gets or sets error underline color.")]
		public Color Underline
		{
			// Reads the value stored under the key "Underline"; the setter writes under the same
			// key, and both must keep the same name or the value would be split across two
			// entries.
			get { return (Color)GetProperty("Underline"); }
			set { SetProperty(value, "Underline"); }
		}

		/// <summary>
		/// Gets or sets operator style.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[C1Description("SyntaxStyle.Operator", "Gets or sets operator style.")]
		public SyntaxTextStyle Operator
		{
			get { return (SyntaxTextStyle)GetProperty("Operator"); }
            set { SetProperty(value, "Operator"); }
		}

		/// <summary>
		/// Gets or sets function style.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[C1Description("SyntaxStyle.Function", "Gets or sets function style.")]
        public SyntaxTextStyle Function
		{
            get { return (SyntaxTextStyle)GetProperty("Function"); }
            set { SetProperty(value, "Function"); }
		}

		/// <summary>
		/// Gets or sets constant style.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[C1Description("SyntaxStyle.Constant", "Gets or sets constant style.")]
        public SyntaxTextStyle Constant
        {
            get { return (SyntaxTextStyle)GetProperty("Constant"); }
            set { SetProperty(value, "Constant"); }
		}

        /// <summary>
        /// Gets or sets style of a numbers.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [C1Description("SyntaxStyle.Integer", "Gets or sets style of a numbers.")]
        public SyntaxTextStyle Integer
        {
            get { return (SyntaxTextStyle)GetProperty("Integer"); }
            set { SetProperty(value, "Integer"); }
        }

		/// <summary>
		/// Gets or sets string style.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[C1Description("SyntaxStyle.String", "Gets or sets string style.")]
        public SyntaxTextStyle String
        {
            get { return (SyntaxTextStyle)GetProperty("String"); }
            set { SetProperty(value, "String"); }
		}

        /// <summary>
        /// Gets or sets field style.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [C1Description("SyntaxStyle.Field", "Gets or sets field style.")]
        public SyntaxTextStyle Field
        {
            get { return (SyntaxTextStyle)GetProperty("Field"); }
            set { SetProperty(value, "Field"); }
        }

		#endregion

		#region ** serialization shoudls/reset

		internal bool ShouldSerializeUnderline()
		{
			// The underline color is persisted only when IsDefaultProperty reports the stored
			// value as non-default.
			return !IsDefaultProperty("Underline");
		}

		internal void ResetUnderline()
		{
			// Restores red, the same color the constructor sets, so a reset instance matches a
			// newly built one.
			ResetProperty("Underline", Color.Red);
		}

		internal bool ShouldSerializeOperator()
		{
			// A sub-style is judged by the child's own IsDefault rather than by which instance is
			// assigned, so whether it is persisted depends on the child's settings.
			return !Operator.IsDefault;
		}

		internal void ResetOperator()
		{
			// Resets the existing Operator instance in place instead of assigning a new one, so
			// any reference to it held elsewhere still points at the live style.
			Operator.Reset();
		}

        /// <summary>
        /// Function, Constant, Integer, String and Field follow the same pattern as Operator:
        /// persist when the child is not default, and reset the child in place.
        /// </summary>
        internal bool ShouldSerializeFunction()
        {
            return !Function.IsDefault;
        }

        internal void ResetFunction()
        {
            Function.Reset();
        }

        internal bool ShouldSerializeConstant()
        {
            return !Constant.IsDefault;
        }

        internal void ResetConstant()
        {
            Constant.Reset();
        }

        internal bool ShouldSerializeInteger()
        {
            return !Integer.IsDefault;
        }

        internal void ResetInteger()
        {
            Integer.Reset();
        }

        internal bool ShouldSerializeString()
        {
            return !String.IsDefault;
        }

        internal void ResetString()
        {
            String.Reset();
        }

        internal bool ShouldSerializeField()
        {
            return !Field.IsDefault;
        }

        internal void ResetField()
        {
            Field.Reset();
        }

		#endregion
	}
}
