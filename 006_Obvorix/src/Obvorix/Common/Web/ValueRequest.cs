namespace Obvorix.Common.Web
{
    /// <summary>
    /// Wraps a single value as the JSON body {"Value": ...}.
    /// </summary>
    public class ValueRequest<T>
    {
        public T Value { get; set; }

        public ValueRequest()
        {
        }

        public ValueRequest(T value)
        {
            Value = value;
        }
    }
}
