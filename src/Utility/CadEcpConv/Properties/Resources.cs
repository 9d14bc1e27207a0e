/*
 * Gives typed access to four bitmaps embedded under one resource base name, all read through a
 * single shared ResourceManager.
 */
using System.Drawing;
using System.Resources;

namespace Obmenix.Mems.Utility.CadEcpConv.Properties
{
	/// <summary>
	/// Images of Resources.resx (blank placeholders).
	/// </summary>
	internal static class Resources
	{
		private static readonly ResourceManager _resourceManager = new ResourceManager(
			"Obmenix.Mems.Utility.CadEcpConv.Properties.Resources", typeof(Resources).Assembly);

		internal static Bitmap NewDocumentHS
		{
			// GetObject returns null for a name the resources do not hold, so the getter then
			// returns null rather than throwing.
			get{return (Bitmap)_resourceManager.GetObject("NewDocumentHS");}
		}

		internal static Bitmap openHS
		{
			get{return (Bitmap)_resourceManager.GetObject("openHS");}
		}

		internal static Bitmap saveHS
		{
			get{return (Bitmap)_resourceManager.GetObject("saveHS");}
		}

		internal static Bitmap CadEcpConvIcon64
		{
			get{return (Bitmap)_resourceManager.GetObject("CadEcpConvIcon64");}
		}
	}
}
