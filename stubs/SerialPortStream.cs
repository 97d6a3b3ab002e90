// Stand-in for the SerialPortStream package (namespace RJCP.IO.Ports), which the NuGet registry here
// does not serve. It declares the type alone: the code keeps a field of it and calls none of its members.
namespace RJCP.IO.Ports
{
    internal class SerialPortStream
    {
    }
}
