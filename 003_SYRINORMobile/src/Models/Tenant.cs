/*
 * Tenant id and name, plus the image showing whether it is selected. The image starts as
 * "new_Workflows_None.png".
 */
namespace SYRINOR.Mobile.Models
{
    public class Tenant
    {
        public Tenant()
        {
            SelectedSource = "new_Workflows_None.png";
        }
    
        public int TenantId { get; set; }
        public string TenantName { get; set; }
        public string SelectedSource { get; set; }
    }
}
