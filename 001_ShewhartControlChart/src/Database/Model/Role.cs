/*
 * Two roles with default underlying values User = 0 and Admin = 1.
 */
namespace ShewhartControlChart.Database.Model
{
    public enum Role
    {
        User,
        Admin
    }
}
