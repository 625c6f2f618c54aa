using System;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1Themes.Shared;

namespace C1.Win.ExpressionEditor.UI
{
	/// <summary>
	/// Holds the panel's theme and reports each change of its styles once; a theme set or applied
	/// as a whole is reported once too.
	/// </summary>
	internal class ExpressionEditorThemeProvider : IDisposable
	{
		readonly Control owner;
		readonly ExpressionEditorPanelTheme theme;
		bool batch;

		public ExpressionEditorThemeProvider(Control owner)
		{
			this.owner = owner;
			theme = new ExpressionEditorPanelTheme(this);
			theme.PropertyChanged += OnThemePropertyChanged;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>The one theme instance; a set copies the given theme into it.</summary>
		public ExpressionEditorPanelTheme Theme
		{
			get { return theme; }
			set
			{
				if (value != theme)
					Batch(() => theme.Copy(value));
			}
		}

		/// <summary>Takes the theme object's values under Theme.Root; null returns the defaults.</summary>
		public void ApplyTheme(object newTheme)
		{
			var reader = new ThemeReader(newTheme);
			Batch(() =>
			{
				theme.Reset();
				if (newTheme != null)
					ThemeValues.Apply(theme, reader, theme.Root);
			});
			if (reader.HasValue("BaseThemeProperties\\DefaultFont"))
				owner.Font = reader.GetFont("BaseThemeProperties\\DefaultFont");
			else
				owner.ResetFont();
		}

		public void Dispose()
		{
			theme.PropertyChanged -= OnThemePropertyChanged;
			PropertyChanged = null;
		}

		void Batch(Action change)
		{
			batch = true;
			try
			{
				change();
			}
			finally
			{
				batch = false;
			}
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Theme"));
		}

		void OnThemePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (!batch)
				PropertyChanged?.Invoke(this, e);
		}
	}
}
