// Stands for the native C++ runtime, STL, boost and expat internals that the decompiled
// ControlServer code (Module1.cs, ControlServer.serialization.expat.cs) points at: opaque
// types and functions that do no work, only so that code compiles; it is never run.

struct CcBase { } struct DkBase { } struct DxBase { } struct FfBase { } struct FgBase { }
struct FxBase { } struct FyBase { } struct GfBase { } struct HandleBase { } struct HdBase { }
struct HolderBase { } struct IeBase { } struct IhBase { } struct IiBase { } struct IzBase { }
struct JaBase { } struct JdBase { } struct JmBase { } struct KwBase { } struct KxBase { }
struct LbBase { } struct LcBase { } struct LhBase { } struct LiBase { } struct LlBase { }
struct LmBase { } struct LpBase { } struct LqBase { } struct LtBase { internal struct _Bxty { } }
struct LuBase { internal struct _Bxty { } } struct LwBase { } struct LxBase { } struct LyBase { }
struct MhBase { } struct MoBase { } struct MuBase { } struct MvBase { } struct NilType { }
struct xmlCatalogConfig { }
namespace au
{
    struct dataSizeAndStatus { } struct numChannels { } struct sampleEncoding { }
    struct sampleRate { }
}
namespace au.dliv1
{
    struct alc { } struct channel { } struct codec { } struct date { } struct esf { }
    struct filename { } struct framing { } struct hostDescription { } struct hostname { }
    struct resolution { } struct signature { } struct switchType { } struct time { }
    struct timezone { }
}
namespace g
{
    struct aq { } struct at { } struct ba { } struct bu { } struct gb { } struct u { }
}
namespace trace
{
    struct point { }
}
namespace ControlServer
{
    struct serializationEngineConfigBuilder { internal struct ix { } }
}
