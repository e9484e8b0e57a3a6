// Stand-in for Ninject's ConstructorArgument: a value for the constructor parameter of that name.
namespace Ninject.Parameters
{
    public class ConstructorArgument
    {
        public ConstructorArgument(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }
}
