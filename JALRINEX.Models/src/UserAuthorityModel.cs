/*
 * Pairs one user's summary and id with menu access data; the constructor creates both nested
 * models so neither starts null.
 */
namespace JALRINEX.Models
{
	public class UserAuthorityModel : BaseModel
	{
		public UserAuthorityModel() :base()
		{            
			UserDetail=new UserLiteModel();
            MenuAccessLite = new MenuAccessLiteModel();
		}
		public UserLiteModel UserDetail { get; set; }
		public int UserId { get; set; }
		public MenuAccessLiteModel MenuAccessLite { get; set; }
	}
}
