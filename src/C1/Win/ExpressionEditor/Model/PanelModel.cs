using System;
using System.Collections.Generic;
using C1.ExpressionEditor.Engine;

namespace C1.Win.ExpressionEditor.Model
{
	/// <summary>Types of expression item categories.</summary>
	public enum CategoryType
	{
		Functions,
		AggregateFuncs,
		TextFuncs,
		DateTimeFuncs,
		LogicalFuncs,
		MathFuncs,
		ConvertFuncs,
		Operator,
		Field,
		Constant
	}

	/// <summary>
	/// The panel's data: the category tree and the items of the linked editor's engine.
	/// </summary>
	internal class PanelModel : IDisposable
	{
		ExpressionCatalog engine;

		public PanelModel()
		{
			Categories = new ExpressionItemCategoriesCollection(this);
			Categories.ListChanged += OnChanged;
			ResetCategories();
		}

		/// <summary>Raised when the categories or the engine's items change.</summary>
		public event EventHandler Changed;

		public ExpressionItemCategoriesCollection Categories { get; private set; }

		/// <summary>Restores Fields, Constants, Operators and Functions with its six groups.</summary>
		public void ResetCategories()
		{
			Categories.Clear();
			Categories.Add(new ExpressionItemCategory(null, CategoryType.Field));
			Categories.Add(new ExpressionItemCategory(null, CategoryType.Constant));
			Categories.Add(new ExpressionItemCategory(null, CategoryType.Operator));
			var functions = new ExpressionItemCategory(null, CategoryType.Functions);
			Categories.Add(functions);
			for (CategoryType type = CategoryType.AggregateFuncs; type <= CategoryType.ConvertFuncs; type++)
				functions.SubCategories.Add(new ExpressionItemCategory(null, type));
		}

		public void SetEngine(ExpressionCatalog engine)
		{
			if (this.engine != null)
				this.engine.Changed -= OnChanged;
			this.engine = engine;
			if (engine != null)
				engine.Changed += OnChanged;
			OnChanged(this, EventArgs.Empty);
		}

		/// <summary>The engine's items of the category's type (both enums share these names).</summary>
		public List<ExpressionItem> GetItems(CategoryType type)
		{
			if (engine == null)
				return new List<ExpressionItem>();
			return engine.GetExpressionItems.FindAll(i => i.ItemType.ToString() == type.ToString());
		}

		public void Dispose()
		{
			Changed = null;
			SetEngine(null);
			Categories.ListChanged -= OnChanged;
		}

		void OnChanged(object sender, EventArgs e)
		{
			Changed?.Invoke(this, EventArgs.Empty);
		}
	}
}
