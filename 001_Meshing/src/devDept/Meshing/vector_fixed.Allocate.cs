namespace devDept.Meshing
{
    public partial class vector_fixed<T> where T : new()
    {
        /// <summary>
        /// Gives the vector size entries, all default(T).
        /// </summary>
        private void Allocate(uint size)
        {
            data = new T[size];
        }
    }
}
