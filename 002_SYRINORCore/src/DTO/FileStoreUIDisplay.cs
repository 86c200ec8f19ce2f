/*
 * Row shown for one stored file: id, name, type, who attached it and an optional creation date.
 */
using System;

namespace SYRINOR.Core.DTO
{
    public class FileStoreUIDisplay
    {
        public long FileStoreId { get; set; }
        public string FileName { get; set; }
        public string FileType { get; set; }
        public DateTime? DateCreated { get; set; }
        public string AttachedBy { get; set; }
    }
}
