/*
 * Wraps an integer request id; the implicit conversions let ints and ids stand in for each other,
 * as in RequestQueue's UserMethod check.
 */
namespace BomVmLogViewer
{
    public class RequestIdBase
    {
        public const int UserMethod = 1;

        protected int ID;

        public RequestIdBase(int id)
        {
            ID = id;
        }
        public static implicit operator RequestIdBase(int id)
        {
            return new RequestIdBase(id);
        }
        public static implicit operator int(RequestIdBase id)
        {
            return id.ID;
        }
    }
}
