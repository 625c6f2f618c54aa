using System;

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

	// SKELETON (helper fills in)
	internal class PanelModel : IDisposable
	{
		public PanelModel()
		{
			Categories = new ExpressionItemCategoriesCollection(this);
		}

		public ExpressionItemCategoriesCollection Categories { get; private set; }

		public void ResetCategories()
		{
		}

		public void SetEngine(ExpressionCatalog engine)
		{
		}

		public void Dispose()
		{
		}
	}
}
