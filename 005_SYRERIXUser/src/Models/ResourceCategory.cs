/*
 * One entry of the favorites summary: a material type and its count.
 */
namespace SYRERIX.User.Models
{
	public class ResourceCategory
	{
		public string material_type { get; set; }
		public int num { get; set; }
	}
}
