// Stand-in for DATEV's Datev.Sdd.Data.ClientInterfaces (DATEV can't be had here): the object service's type.
namespace Datev.Sdd.Data.ClientInterfaces
{
    public interface IDataObjectAccess
    {
    }
}
