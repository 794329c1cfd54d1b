/*
 * Turns a Photocopy record into a Bitmap. It prefers the image bytes stored on the record and
 * otherwise fetches the file by Path through the transfer helper, returning null for a null
 * record.
 */
using System.Drawing;
using System.IO;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Consts;
using IS.DaldeNia.Platform.Core.Data.Helpers;
using IS.DaldeNia.Platform.DAL.Common;
using Photocopy = IS.DaldeNia.Platform.Core.Data.Photocopy;

namespace IS.DaldeNia.Core.Common
{
	public static class PhotocopyHelper
	{
		public static Bitmap GetBitmap(Photocopy source)
		{
			if (source == null)
			{
				return null;
			}
			// When Image is set, those bytes win and no file is fetched.
			if (source.Image != null)
			{
				return Image.FromStream(new MemoryStream(source.Image)) as Bitmap;
			}
			string error = "";
			var stream = new SMEVFileTransferHelper().GetFile(source.Path, EnumFileModelType.Photocopy, ref error);
			if (stream == null)
			{
				// A missing stream is reported with the error text the helper filled in.
				throw new System.Exception(error);
			}
			return Image.FromStream(stream) as Bitmap;
		}
	}
}
