/*
 * Loads PNG images embedded as manifest resources and keeps decoded and tinted copies in one
 * dictionary keyed by name. GetTintedImage turns an icon into a single color whose opacity follows
 * the icon's darkness: GetImageBits converts pixels into an alpha mask, and GetColoredImage fills
 * in the color channels. Cached images belong to the cache and are disposed with it, while
 * LoadResourceImage returns a new image that the caller owns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.InteropServices;

internal class ImageCache : IDisposable
{
	#region " ** fields "
        
	/// <summary>
	/// Holds plain images keyed by file name and tinted ones keyed by name plus color.
	/// </summary>
	private Dictionary<string, Image> _cached;
	#endregion

	public ImageCache()
	{
		_cached = new Dictionary<string, Image>();
	}

	public Image GetTintedImage(string fileName, Color color)
	{
		string strColor = ColorToString(color, "");
		// The key joins the name and the color text, for example "Field_255; 0; 0" for
		// Color.FromArgb(255, 0, 0).
		string resourceName = string.Format("{0}_{1}", fileName, strColor);
		if (_cached.ContainsKey(resourceName) == true)
		{
			return _cached[resourceName];
		}
		else
		{
			// fileName comes without an extension; ".png" is appended here.
			var baseImg = LoadResourceImage(fileName + ".png");
			int[] buffer = GetImageBits(baseImg, baseImg.Width, baseImg.Height);
			// Keeps only RGB; the alpha comes from the mask.
			int col = color.ToArgb() & 0xFFFFFF;
			var img = GetColoredImage(buffer, col, baseImg.Size);
			// Only the tinted copy is cached; the decoded source is released.
			baseImg.Dispose();
			_cached.Add(resourceName, img);
			return img;
		}
	}

	public static Image LoadResourceImage(string fileName)
	{
		string resourceName = FindResource(fileName);
		// GDI+ reads the stream for as long as the image lives, so the stream stays open with it.
		return Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName));
	}

	public Image LoadCachedImage(string fileName)
	{
		Image ret;
		if (_cached.ContainsKey(fileName) == true)
		{
			return _cached[fileName];
		}
		else
		{
			// Decoded only on a miss.
			ret = LoadResourceImage(fileName);
			_cached.Add(fileName, ret);
		}
		return ret;
	}
        
	static int[] GetImageBits(Image baseImg, int width, int height)
	{
		int size = width * height;
		int[] buffer = new int[size];
            
		Bitmap bmpSrc = new Bitmap(width, height, PixelFormat.Format32bppArgb);
		using(Graphics g = Graphics.FromImage(bmpSrc))
		{
			g.DrawImage(baseImg, 0, 0, width, height);
		}
		BitmapData lockedBitsSrc = bmpSrc.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
		System.Runtime.InteropServices.Marshal.Copy(lockedBitsSrc.Scan0, buffer, 0, size);
		bmpSrc.UnlockBits(lockedBitsSrc);
		bmpSrc.Dispose();
		
		for (int i = 0; i < size; i++)
		{
			// Nonzero pixels become their complement shifted left 8 bits, which puts the inverted
			// red channel in the alpha byte: opaque black 0xFF000000 becomes 0xFFFFFF00 (opaque)
			// and opaque white becomes 0 (transparent); zero pixels stay transparent.
			buffer[i] = buffer[i] == 0 ? buffer[i] : ~buffer[i] << 8;
		}
		return buffer;
	}

	static Image GetColoredImage(int[] buffer, int color, Size size)
	{
		int length = size.Width * size.Height;
		for (int i = 0; i < length; i++)
		{
			// Keeps the mask's alpha byte and replaces RGB with color, overwriting buffer in
			// place.
			buffer[i] = (buffer[i] & unchecked((int)0xFF000000)) | color;
		}
		Bitmap res = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);
		BitmapData resBits = res.LockBits(new Rectangle(0, 0, size.Width, size.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
		Marshal.Copy(buffer, 0, resBits.Scan0, length);
		res.UnlockBits(resBits);
		return res;
	}

	private static string FindResource(string fileName)
	{
		Assembly myAssembly = Assembly.GetExecutingAssembly();
		// Matching on "." plus the name keeps "Field.png" from matching "MyField.png"; the first
		// match in resource order wins, and no match yields an empty string.
		fileName = "." + fileName;

		string[] names = myAssembly.GetManifestResourceNames();
		string resourceName = string.Empty;
		for (int i = 0; i < names.Length; i++)
		{
			resourceName = names[i];
			if(resourceName.EndsWith(fileName,StringComparison.OrdinalIgnoreCase))
			{
				return resourceName;
			}
		}
		return string.Empty;
	}

	void Split(Image img, Image[] imgs)
	{
		if (img != null)
		{
			Bitmap bmp = null;
			int cnt = imgs.Length;
			int height = img.Height;
			// Slices img into imgs.Length side-by-side frames of equal width: a 64-pixel strip
			// split four ways gives 16-pixel frames, and leftover columns from the integer
			// division are dropped.
			int width = img.Width / cnt;
			for (int i = 0; i < cnt; i++)
			{
				bmp = new Bitmap(width, height, PixelFormat.Format32bppPArgb);
				Graphics h = Graphics.FromImage(bmp);
				h.DrawImage(img, new Rectangle(0, 0, width, height), i * width, 0, width, height, GraphicsUnit.Pixel);
				h.Dispose();
				imgs[i] = bmp;
			}
		}
	}

	static string ColorToString(Color value, string defaultValue)
	{
		if (String.IsNullOrEmpty(defaultValue))
			defaultValue = String.Empty;
		// Named colors give their name, opaque colors give "R; G; B", and others put alpha first;
		// an empty color gives defaultValue.
		if (value.IsEmpty)
			return defaultValue;
		if (value.IsNamedColor)
			return value.Name;
		if (value.A == 255)
			return string.Format("{0}; {1}; {2}", value.R, value.G, value.B);
		else
			return string.Format("{0}; {1}; {2}; {3}", value.A, value.R, value.G, value.B);
	}

	#region IDisposable Members

	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (_cached != null)
			{
				// Disposes every cached image, so images returned by GetTintedImage or
				// LoadCachedImage must not be used after Dispose.
				foreach (var kp in _cached)
				{
					kp.Value.Dispose();
				}
				_cached.Clear();
			}
			_cached = null;
		}
	}
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
	#endregion
}
