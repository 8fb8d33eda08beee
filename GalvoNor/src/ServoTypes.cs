/*
 * Enumerates servo types, with SDA fixed at zero and SDB following as one.
 */
using SDAControl;
namespace GalvoNor
{
    public enum ServoTypes 
    {
        SDA=0,
        SDB,
    }
}
