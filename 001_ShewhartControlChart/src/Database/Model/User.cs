/*
 * Application user with a role, a login, a deletion flag and three name parts, plus helpers that
 * build a display name from those parts.
 */
namespace ShewhartControlChart.Database.Model
{
    /// <summary>
    /// Модель пользователя
    /// </summary>
    public class User
    {
        public long Id { get; set; }

        /// <summary>
        /// Объект роли, который указывает на права на доступ
        /// </summary>
        public Role Role { get; set; }

        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Patronymic { get; set; }
        public string Login { get; set; }

        public bool Deleted { get; set; }
        public override string ToString()
        {
            // Null parts concatenate as empty text and only the ends are trimmed, so a user with
            // just LastName set shows that surname alone; when all three parts are empty, the
            // login is shown instead.
            var fullName = (LastName + " " + FirstName + " " + Patronymic).Trim();
            return fullName.Length == 0 ? Login : fullName;
        }

        public string FullName => (LastName + " " + FirstName + " " + Patronymic).Trim();

        /// <summary>
        /// Обрезать ФИО
        /// </summary>
        public static void TrimName(User user)
        {
            user.FirstName = user.FirstName?.Trim();
            user.LastName = user.LastName?.Trim();
            user.Patronymic = user.Patronymic?.Trim();
        }
    }
}
