/*
 * Base for anything that can supply items, with an identity and a title.
 */
namespace Obvorix.Driver.Data
{
    public abstract class Selectable
    {
        public abstract Item[] GetItems();

        public string Identity { get; set; }

        public string Title { get; set; }
    }
}
