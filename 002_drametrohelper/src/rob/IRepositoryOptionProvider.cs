/*
 * Exposes repository data as one readable and writable string.
 */
namespace drametro.helper.rob
{
   public interface IRepositoryOptionProvider
   {
      string RepositoryData { get; set; }
   }
}
