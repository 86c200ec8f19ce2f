/*
 * Maps file names to extension strings and icon image names, and builds paths for files kept in
 * the local application data folder. Both mapping methods lowercase the name, take the text after
 * its last dot and look it up in a fixed table of known extensions. The reset methods point the
 * shared picture sources at placeholder images whose names contain 'Default', which
 * DefaultPictureCheck reports as not a real picture.
 */
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Services;
using SYRINOR.Mobile.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

using System.IO;
using Xamarin.Essentials;

namespace SYRINOR.Mobile.Helpers
{
    public static class FileHelper
    {

        /// <summary>
        /// Returns 'i_&lt;ext&gt;.png' for a known extension, 'i_file.png' for any other non-empty
        /// name and an empty string for an empty name; a null name throws at ToLower, outside the
        /// try. Example: 'Report.PDF' gives 'pdf' and so 'i_pdf.png', while 'data.tar.gz' gives
        /// 'gz' and falls back to 'i_file.png'.
        /// </summary>
        public static string AttachmentImageType(string fileName)
        {
            fileName = fileName.ToLower();

            // Only the keys are looked up; the values repeat them.
            Dictionary<string, string> validTypes = new()
            {
                { "7z", "7z" },
                { "bak", "bak" },
                { "bmp", "bmp" },
                { "csv", "csv" },
                { "doc", "doc" },
                { "docx", "docx" },
                { "flv", "flv" },
                { "gif", "gif" },
                { "htm", "htm" },
                { "html", "html" },
                { "icon", "icon" },
                { "jpg", "jpg" },
                { "jpeg", "jpeg" },
                { "json", "json" },
                { "m4v", "m4v" },
                { "mkv", "mkv" },
                { "mov", "mov" },
                { "mp3", "mp3" },
                { "mp4", "mp4" },
                { "mpa", "mpa" },
                { "mpeg", "mpeg" },
                { "mpg", "mpg" },
                { "pdf", "pdf" },
                { "png", "png" },
                { "ppt", "ppt" },
                { "pptx", "pptx" },
                { "rar", "rar" },
                { "rtf", "rtf" },
                { "sql", "sql" },
                { "svg", "svg" },
                { "tif", "tif" },
                { "tiff", "tiff" },
                { "txt", "txt" },
                { "wav", "wav" },
                { "wma", "wma" },
                { "wmv", "wmv" },
                { "xls", "xls" },
                { "xlsx", "xlsx" },
                { "xml", "xml" },
                { "zip", "zip" }
            };

            //default value
            string defaultResult = string.Empty;
            
            if (!string.IsNullOrEmpty(fileName))
            {
                defaultResult = "i_file.png";
            }

            try
            {
                // A name without a dot splits into one element, so the whole name is tested as the
                // extension; for example, 'readme' gives 'i_file.png'.
                string[] tmp = fileName.Split('.');
                string result = tmp[tmp.Length - 1];
                if (validTypes.ContainsKey(result))
                {
                    defaultResult = "i_" + result + ".png";
                }
            }
            catch
            {
            }

            return defaultResult;
        }

        /// <summary>
        /// Works like AttachmentImageType but returns the bare extension, or 'file' for unknown
        /// extensions and empty names.
        /// </summary>
        public static string GetFileExtensionType(string fileName)
        {
            fileName = fileName.ToLower();

            Dictionary<string, string> validTypes = new()
            {
                { "7z", "7z" },
                { "bak", "bak" },
                { "bmp", "bmp" },
                { "csv", "csv" },
                { "doc", "doc" },
                { "docx", "docx" },
                { "flv", "flv" },
                { "gif", "gif" },
                { "htm", "htm" },
                { "html", "html" },
                { "icon", "icon" },
                { "jpg", "jpg" },
                { "jpeg", "jpeg" },
                { "json", "json" },
                { "m4v", "m4v" },
                { "mkv", "mkv" },
                { "mov", "mov" },
                { "mp3", "mp3" },
                { "mp4", "mp4" },
                { "mpa", "mpa" },
                { "mpeg", "mpeg" },
                { "mpg", "mpg" },
                { "pdf", "pdf" },
                { "png", "png" },
                { "ppt", "ppt" },
                { "pptx", "pptx" },
                { "rar", "rar" },
                { "rtf", "rtf" },
                { "sql", "sql" },
                { "svg", "svg" },
                { "tif", "tif" },
                { "tiff", "tiff" },
                { "txt", "txt" },
                { "wav", "wav" },
                { "wma", "wma" },
                { "wmv", "wmv" },
                { "xls", "xls" },
                { "xlsx", "xlsx" },
                { "xml", "xml" },
                { "zip", "zip" }
            };

            //default value
            string defaultResult = "file";

            try
            {
                string[] tmp = fileName.Split('.');
                string result = tmp[tmp.Length - 1];
                if (validTypes.ContainsKey(result))
                {
                    defaultResult = result ?? "";
                }
            }
            catch
            {
            }

            return defaultResult;
        }

        public static bool DefaultPictureCheck(string fileSource)
        {
            // The check is case-sensitive. It returns true only when a file exists at the path and
            // the path does not contain 'Default', so the placeholder names set by the reset
            // methods below return false.
            bool exist = new FileInfo(fileSource).Exists;

            if (exist && !fileSource.Contains("Default"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Combines the name with the local application data folder; the name itself is not altered
        /// or checked.
        /// </summary>
        public static string StoreLocation(string fileName)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), fileName);
        }

        /// <summary>
        /// Avatars and signatures use the same '&lt;id&gt;.png' pattern in the same folder, so
        /// equal ids resolve to the same path.
        /// </summary>
        public static string AvatarLocation(int avatarId)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), $"{avatarId}.png");
        }


        public static string SignatureLocation(int signatureId)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), $"{signatureId}.png");
        }


        public static void ResetUserAvatar()
        {
            // Points the profile picture at a placeholder whose name contains 'Default', which
            // DefaultPictureCheck rejects.
            StaticValues.ProfilePictureSource = "DefaultProfilePicture.png";
        }

        public static void ResetUserSignature()
        {
            StaticValues.SignatureSource = "DefaultSignature.png";
        }
    }
}
