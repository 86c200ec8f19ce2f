/*
 * Helps handle locally stored media: it classifies a file name by extension against a fixed table,
 * builds paths under the local application data folder, finds a stored file by id by trying each
 * known extension, and hands out time-stamped ids backed by a persisted counter.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace Controls.Helpers
{
    public static class MediaHelper
    {	
        /// <summary>
        /// Each key maps to itself and only the keys are read; lookups are case-sensitive, which is
        /// why names are lowercased before the check.
        /// </summary>
        private static readonly Dictionary<string, string> FileExtentions = new Dictionary<string, string>() { { "7z", "7z" }, { "bak", "bak" }, { "bmp", "bmp" }, { "csv", "csv" }, { "doc", "doc" }, { "docx", "docx" }, { "flv", "flv" }, { "gif", "gif" }, { "htm", "htm" }, { "html", "html" }, { "icon", "icon" }, { "jpg", "jpg" }, { "jpeg", "jpeg" }, { "json", "json" }, { "m4v", "m4v" }, { "mkv", "mkv" }, { "mov", "mov" }, { "mp3", "mp3" }, { "mp4", "mp4" }, { "mpa", "mpa" }, { "mpeg", "mpeg" }, { "mpg", "mpg" }, { "pdf", "pdf" }, { "png", "png" }, { "ppt", "ppt" }, { "pptx", "pptx" }, { "rar", "rar" }, { "rtf", "rtf" }, { "sql", "sql" }, { "svg", "svg" }, { "tif", "tif" }, { "tiff", "tiff" }, { "txt", "txt" }, { "wav", "wav" }, { "wma", "wma" }, { "wmv", "wmv" }, { "xls", "xls" }, { "xlsx", "xlsx" }, { "xml", "xml" }, { "zip", "zip" } };

		public static string GetFileExtensionType(string fileName)
		{
			// A null name throws here, outside the try; "Report.PDF" yields "pdf", while "notes"
			// or "data.xyz" stay at the fallback "file".
			fileName = fileName.ToLower();
			string fileExtension = "file";

			try
			{
				string[] splitFileName = fileName.Split('.');
				string extension = splitFileName[splitFileName.Length - 1];
				if (FileExtentions.ContainsKey(extension))
				{
					fileExtension = extension ?? "";
				}
			}
			catch { }

			return fileExtension;
		}

		public static string StoreLocation(string fileName)
		{
			string documentsFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
			string folderPath = Path.Combine(documentsFolder, fileName);

			return folderPath;
		}

		public static FileInfo GetFileInfo(string mediaFileId)
		{
			foreach (string extension in FileExtentions.Keys)
			{
				FileInfo fi = new FileInfo(StoreLocation(mediaFileId + "." + extension));

				if (fi.Exists)
				{
					return fi;
				}
			}

			// With no match this returns a FileInfo for the data folder itself, which names a
			// directory, so its Exists is false and callers must check it.
			return new FileInfo(StoreLocation(""));
		}

		public static string UniqueId
		{
			get
			{
				// The counter is kept in preferences and rises on every read, so ids keep growing
				// across restarts. Hour 9, minute 5, second 7 and counter 12 give "-09050712".
				int iUniqueId = Preferences.Get("UniqueId", 0);
				iUniqueId++;
				Preferences.Set("UniqueId", iUniqueId);

				return $"-{DateTime.Now.Hour:D2}{DateTime.Now.Minute:D2}{DateTime.Now.Second:D2}{ iUniqueId }";
			}
		}
    }
}
