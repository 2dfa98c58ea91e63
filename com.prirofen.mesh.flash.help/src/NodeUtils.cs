/*
 * Maps a file system path to one of the TYPE_ constants by checking the disk first and then the
 * lowercased extension. Zero-length SWF and HTML files get their own codes.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace com.prirofen.mesh.flash.help
{
	public class NodeUtils
	{
		public const int TYPE_FOLDER = 0;
		public const int TYPE_HTML = 1;
		public const int TYPE_SWF = 2;
		public const int TYPE_SWF_FILE = 3;
		public const int TYPE_HTML_FILE = 4;
		public const int TYPE_FLA_FILE = 5;
		public const int TYPE_JS_FILE = 6;
		public const int TYPE_XML_FILE = 7;
		public const int TYPE_TXT_FILE = 8;
		public const int TYPE_PDF_FILE = 9;
		public const int TYPE_BROKEN_LINK = 10;
		public const int TYPE_JPEG_IMAGE = 11;
		public const int TYPE_PNG_IMAGE = 12;
		public const int TYPE_GIF_IMAGE = 13;
		public const int TYPE_BMP_IMAGE = 14;

		public NodeUtils()
		{
		}

		/// <summary>
		/// Returns -1 for null and TYPE_FOLDER for an existing directory. It returns
		/// TYPE_BROKEN_LINK for a path that is neither an existing directory nor an existing file,
		/// or whose extension is not listed. Example: an existing zero-byte "Intro.HTM" lowercases
		/// to ".htm" and returns TYPE_HTML (1), while the same file with content returns
		/// TYPE_HTML_FILE (4).
		/// </summary>
		public static int getResourceTypeIndex(string path)
		{
			if(path == null)
			{
				return -1;
			}

			if(Directory.Exists(path))
			{
				return TYPE_FOLDER;
			}

			if(!File.Exists(path))
			{
				return TYPE_BROKEN_LINK;
			}

			// Trimming applies only to this copy for the extension check; the existence checks
			// above use the untrimmed path.
			string p = path.ToLower().Trim();
			string extension = System.IO.Path.GetExtension(p);

			switch(extension)
			{
				case ".png":
				{
					return TYPE_PNG_IMAGE;
				}
				case ".jpg":
				case ".jpeg":
				{
					return TYPE_JPEG_IMAGE;
				}
				case ".gif":
				{
					return TYPE_GIF_IMAGE;
				}
				case ".bmp":
				{
					return TYPE_BMP_IMAGE;
				}
				case ".js":
				{
					return TYPE_JS_FILE;
				}
				case ".xml":
				{
					return TYPE_XML_FILE;
				}
				case ".txt":
				case ".log":
				{
					return TYPE_TXT_FILE;
				}
				case ".pdf":
				{
					return TYPE_PDF_FILE;
				}
				case ".fla":
				{
					return TYPE_FLA_FILE;
				}
				case ".swf":
				{
					// The FileInfo uses the path as given, since only the extension is lowercased
					// for the type.
					FileInfo f = new FileInfo(path);
					if(f.Length > 0)
					{
						return TYPE_SWF_FILE;
					}
					else 
					{
						return TYPE_SWF;
					}
				}
				case ".htm":
				case ".html":
				{
					FileInfo f = new FileInfo(path);
					if(f.Length > 0)
					{
						return TYPE_HTML_FILE;
					}
					else 
					{
						return TYPE_HTML;
					}
				}
				default:
				{
					return TYPE_BROKEN_LINK;
				}
			}
		}
	}
}
