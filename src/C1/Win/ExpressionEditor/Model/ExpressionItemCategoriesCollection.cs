using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace C1.Win.ExpressionEditor.Model
{
  /// <summary>
  /// Represents typed collection of expression item categories.
  /// </summary>
  [Editor(typeof(C1.Win.ExpressionEditor.Design.ExpressionItemCategoriesCollectionUITypeEditor), typeof(UITypeEditor))]
  public class ExpressionItemCategoriesCollection : BindingList<ExpressionItemCategory>
  {
    /// <summary>
    /// While true, Add places each category at the position held in sortIndex and marks it, so a sort
    /// pass rebuilds the order of the calls.
    /// </summary>
    private bool sort;
    /// <summary>
    /// Next insertion index during a sort pass. BeginSort and EndSort reset it to 0, and Add
    /// increments it once per non-null item.
    /// </summary>
    private int sortIndex;

    /// <summary>
    /// Initialize a new instance of <see cref="ExpressionItemCategoriesCollection"/>.
    /// </summary>
    public ExpressionItemCategoriesCollection()
    {
    }

    internal ExpressionItemCategoriesCollection(PanelModel owner)
    {
      Owner = owner;
    }

    internal PanelModel Owner { get; private set; }

    /// <summary>
    /// Searches the direct children first, then each child's SubCategories through this same
    /// indexer, so a match can be several levels deep. The first match wins, and the result is null
    /// when no category has the type.
    /// </summary>
    internal ExpressionItemCategory this[CategoryType type]
    {
      get
      {
        foreach (ExpressionItemCategory category in this)
        {
          if (type == category.Type)
            return category;
        }
        foreach (ExpressionItemCategory category in this)
        {
          ExpressionItemCategory c = category.SubCategories[type];
          if (c != null)
            return c;
        }
        return null;
      }
    }

    /// <summary>
    /// Does nothing when the owner is unchanged; otherwise the new owner is pushed down through
    /// every nested collection.
    /// </summary>
    internal void ApplyOwner(PanelModel owner)
    {
      if (Owner != owner)
      {
        Owner = owner;
        foreach (ExpressionItemCategory category in this)
          category.ApplyOwner(owner);
      }
    }

    /// <summary>
    /// Clears Marked on every category at every depth. Categories that Add merges or inserts during
    /// the pass become marked again, and EndSort treats the unmarked ones as leftovers.
    /// </summary>
    internal void BeginSort()
    {
      sortIndex = 0;
      sort = true;
      foreach (ExpressionItemCategory category in this)
      {
        category.Marked = false;
        category.SubCategories.BeginSort();
      }
    }

    /// <summary>
    /// Walks backwards so that Remove does not shift entries still to be visited. Marked categories
    /// are recursed into. Unmarked ones are removed only when dispose is true and are otherwise
    /// left in place.
    /// </summary>
    internal void EndSort(bool dispose)
    {
      sortIndex = 0;
      sort = false;
      for (int i = this.Count - 1; i >= 0; i--)
      {
        ExpressionItemCategory category = this[i];
        if (category.Marked)
          category.SubCategories.EndSort(dispose);
        else if (dispose)
          this.Remove(category);
      }
    }

    /// <summary>
    /// Add category to this collection.
    /// </summary>
    /// <param name="item">The category to add into this collection.</param>
    public new void Add(ExpressionItemCategory item)
    {
      // A null item is ignored and does not advance sortIndex.
      if (item == null)
        return;
      if (Owner != null)
      {
        // The type lookup can find a nested category. The Contains check below limits merging to
        // direct children of this collection.
        ExpressionItemCategory child = this[item.Type];
        // Merges only during a sort pass and only into a child not yet marked in this pass. A
        // second item of the same type in one pass is therefore inserted as a separate category.
        if (child != null && sort && Contains(child) && !child.Marked)
        {
          // Moves the existing child to the sort position. With sortIndex 0 and the child at index
          // 2, it is removed and reinserted at 0.
          if (IndexOf(child) != sortIndex)
          {
            Remove(child);
            // After Remove the count is one lower, so a sortIndex at or past the end falls back to
            // appending.
            if (sortIndex < this.Count)
              Insert(sortIndex, child);
            else
              base.Add(child);
          }
          // Only a non-default text overrides the text of the existing category.
          if (item.ShouldSerializeText())
            child.Text = item.Text;
          // Subcategories merge through the child's own Add, which sorts them too because
          // BeginSort also started a pass on nested collections.
          foreach (ExpressionItemCategory subChild in item.SubCategories)
            child.SubCategories.Add(subChild);
          if (sort)
            child.Marked = true;
        }
        else
        {
          // A new category takes the owner and, when it has no text, the localized default.
          item.ApplyOwner(Owner);
          if (item.Text == null)
            item.ResetText();
          if (sort && sortIndex < this.Count)
            Insert(sortIndex, item);
          else
            base.Add(item);

          if (sort)
            item.Marked = true;
        }
      }
      else
      {
        // Without an owner there is no merging or positioning: the item is appended and always
        // marked.
        base.Add(item);
        if (item.Text == null)
          item.ResetText();
        item.Marked = true;
      }
      if (sort) // increment the sorting-position
        sortIndex++;
    }
  }

  /// <summary>
  /// Represents a category of user expressions.
  /// </summary>
  public class ExpressionItemCategory : INotifyPropertyChanged, IDisposable
  {
    private string text;
    private CategoryType defaultType;
    private bool marked;

    /// <summary>
    /// Initialize a new instance of <see cref="ExpressionItemCategory"/>.
    /// </summary>
    public ExpressionItemCategory()
    {
      SubCategories = new ExpressionItemCategoriesCollection();
      SubCategories.ListChanged += SubCategories_ListChanged;
    }

    /// <summary>
    /// The type given here is kept as the default that IsDefaultType and ResetType compare against.
    /// </summary>
    internal ExpressionItemCategory(string text, CategoryType type)
    {
      Text = text;
      Type = defaultType = type;
      SubCategories = new ExpressionItemCategoriesCollection();
      SubCategories.ListChanged += SubCategories_ListChanged;
    }

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Raises the <see cref="E:PropertyChanged"/> event.
    /// </summary>
    /// <param name="name">Name of property.</param>
    protected void OnPropertyChanged(string name)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(name));
    }

    /// <summary>
    /// Set when Add inserts or merges the category during a sort pass; EndSort relies on it to keep
    /// the category.
    /// </summary>
    internal bool Marked
    {
      get
      {
        return marked;
      }
      set
      {
        marked = value;
      }
    }

    /// <summary>
    /// Gets or sets category type.
    /// </summary>
    /// <value>
    /// Defines the category type.
    /// </value>
    public CategoryType Type { get; set; }

    /// <summary>
    /// With the public constructor the stored default is default(CategoryType), so this is true
    /// only while Type still has that value.
    /// </summary>
    internal bool IsDefaultType
    {
      get
      {
        return Type == defaultType;
      }
    }

    /// <summary>
    /// Determines whether the Type should be serialized.
    /// </summary>
    /// <returns><c>true</c> if the Type should be serialized, <c>false</c> otherwise.</returns>
    public bool ShouldSerializeType()
    {
      return true;
    }

    /// <summary>
    /// Calling this method resets Type to the default.
    /// </summary>
    protected void ResetType()
    {
      Type = defaultType;
    }

    /// <summary>
    /// Gets or sets category text.
    /// </summary>
    /// <value>
    /// Defines category text.
    /// </value>
    public string Text
    {
      get
      {
        return text;
      }
      set
      {
        // An empty string is stored as null, so it counts as unset for ShouldSerializeText and for
        // the ResetText call in Add. PropertyChanged is raised only on an actual change.
        string v = value == "" ? null : value;
        if (text != v)
        {
          text = v;
          OnPropertyChanged("Text");
        }
      }
    }

    /// <summary>
    /// Determines whether the Text should be serialized.
    /// </summary>
    /// <returns><c>true</c> if the Text should be serialized, <c>false</c> otherwise.</returns>
    public bool ShouldSerializeText()
    {
      // Text equal to the localized default is not written by the designer serializer.
      return Text != null && !Text.Equals(DefaultText);
    }

    /// <summary>
    /// Calling this method sets the Text to the default value.
    /// </summary>
    protected internal void ResetText()
    {
      // For a type without a localized title DefaultText is "", which the Text setter turns into
      // null.
      Text = DefaultText;
    }

    /// <summary>
    /// Gets a collection of subcategories.
    /// </summary>
    /// <value>
    /// Collection of subcategories.
    /// </value>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Editor(typeof(C1.Win.ExpressionEditor.Design.ExpressionItemCategoriesCollectionUITypeEditor), typeof(UITypeEditor))]
    public ExpressionItemCategoriesCollection SubCategories { get; private set; }

    /// <summary>
    /// Determines whether the Categories should be serialized.
    /// </summary>
    /// <returns><c>true</c> if the Categories should be serialized, <c>false</c> otherwise.</returns>
    protected bool ShouldSerializeCategories()
    {
      return true;
    }

    /// <summary>
    /// Calling this method clears the subcategories.
    /// </summary>
    protected void ResetCategories()
    {
      SubCategories.Clear();
    }

    internal void ApplyOwner(PanelModel owner)
    {
      SubCategories.ApplyOwner(owner);
    }

    private string DefaultText
    {
      get
      {
        switch (Type)
        {
          case CategoryType.Functions: return C1.ExpressionEditor.Localization.RuntimeStrings.Categories.Functions;
          case CategoryType.AggregateFuncs: return C1.ExpressionEditor.Localization.RuntimeStrings.Categories.Aggregate;
          case CategoryType.TextFuncs: return C1.ExpressionEditor.Localization.RuntimeStrings.Categories.Text;
          case CategoryType.DateTimeFuncs: return C1.ExpressionEditor.Localization.RuntimeStrings.Categories.DateTime;
          case CategoryType.LogicalFuncs: return C1.ExpressionEditor.Localization.RuntimeStrings.Categories.Logical;
          case CategoryType.MathFuncs: return C1.ExpressionEditor.Localization.RuntimeStrings.Categories.Math;
          case CategoryType.ConvertFuncs: return C1.ExpressionEditor.Localization.RuntimeStrings.Categories.Convert;
          case CategoryType.Operator: return C1.ExpressionEditor.Localization.RuntimeStrings.Categories.Operators;
          case CategoryType.Field: return C1.ExpressionEditor.Localization.RuntimeStrings.Categories.Fields;
          case CategoryType.Constant: return C1.ExpressionEditor.Localization.RuntimeStrings.Categories.Constants;
          default: return "";
        }
      }
    }

    /// <summary>
    /// BindingList also raises ListChanged when an item reports PropertyChanged, so changes in
    /// nested categories bubble up as "SubCategories".
    /// </summary>
    void SubCategories_ListChanged(object sender, ListChangedEventArgs e)
    {
      OnPropertyChanged("SubCategories");
    }

    /// <summary>
    /// Releases the unmanaged resources used by the <see cref="C1.Win.ExpressionEditor.Model.ExpressionItemCategory"/> and optionally releases the managed resources.
    /// </summary>
    /// <param name="disposing">If true, releases both managed and unmanaged resources; otherwise, releases only unmanaged resources.</param>
    protected virtual void Dispose(bool disposing)
    {
      // After disposal SubCategories is null, so members that use it can no longer be called.
      if (disposing && SubCategories != null)
      {
        SubCategories.ListChanged -= SubCategories_ListChanged;
        SubCategories = null;
      }
    }

    /// <summary>
    /// Releases all resources used by the <see cref="C1.Win.ExpressionEditor.Model.ExpressionItemCategory"/> object.
    /// </summary>
    /// <filterpriority>2</filterpriority>
    public void Dispose()
    {
      Dispose(true);
      // Take this object off the finalization queue.
      GC.SuppressFinalize(this);
    }
  }
}
