/*
 * Notification area data naming a security group by id, with its name and description.
 */
namespace SYRINOR.Core.NotificationAreaModels
{
    public class SecurityGroupNotificationAreaModel : BaseNotificationAreaModel
    {
        public int SecurityGroupId { get; set; }
        public string SecurityGroupName { get; set; }
        public string SecurityGroupDescription { get; set; }
    }
}
