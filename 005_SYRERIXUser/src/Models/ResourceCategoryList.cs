/*
 * Wraps the collects array that TranslateFavoritesResponse deserializes as its data.
 */
namespace SYRERIX.User.Models
{
	public class ResourceCategoryList
    {
		public ResourceCategory[] collects { get; set; }
    }
}
