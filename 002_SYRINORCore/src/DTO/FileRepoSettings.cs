/*
 * Connection settings for a file repository: its type as a string, user, password, domain, two
 * connection strings and a linked file store setup.
 */
using SYRINOR.Core.Models;

namespace SYRINOR.Core.DTO
{
    public class FileRepoSettings
    {
        public string FileRepoType { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public string Domain { get; set; }
        public string Connection { get; set; }
        public string Connection2 { get; set; }
        public virtual FileStoreSetup FileStoreSetup { get; set; }
    }
}
