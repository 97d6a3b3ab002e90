// Stand-in for the Jil package, which the NuGet registry here does not serve. It declares the type
// alone: the code keeps a field of it and calls none of its members.
namespace Jil
{
    internal class Options
    {
    }
}
