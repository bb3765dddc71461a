namespace Cemt.Util {}
namespace PrisaRia.Pool {}
namespace PrisaRia.Menu {}
