
namespace Assignment10.OB
{
    /// <summary>
    /// Base class of CCustomer. No member of it is called anywhere, so it holds none.
    /// </summary>
    public class Person
    {
        public Person() { }
    }
}
