/*
 * Document type id paired with its name; getting or setting Id goes through DocumentTypeId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class DocumentType : ModelBase<int>
    {
        public override int Id
        {
            get { return DocumentTypeId; }
            set { DocumentTypeId = value; }
        }

        public int DocumentTypeId { get; set; }
        public string DocumentTypeName { get; set; }
    }
}
