// Stands for the native C++ runtime, STL, boost and expat internals that the decompiled
// ControlServer code (Module1.cs, ControlServer.serialization.expat.cs) points at: opaque
// types and functions that do no work, only so that code compiles; it is never run.

namespace boost
{
    struct fh { } struct fi { } struct function_base { } struct fv { } struct rr { } struct wb { }
    struct wc { } struct we { } struct wf { } struct wh { internal struct wrapper { } }
    struct wn { } struct wo { } struct wp { internal struct wrapper { } }
    struct wr { internal struct wrapper { } } struct ww { }
    struct wx { internal struct wrapper { } } struct xd { }
    struct xe { internal struct wrapper { } } struct xk { }
    struct xl { internal struct wrapper { } } struct xq { }
    struct xr { internal struct wrapper { } } struct xw { }
    struct xx { internal struct wrapper { } } struct yc { }
    struct yd { internal struct wrapper { } } struct yi { }
    struct yj { internal struct wrapper { } } struct yo { }
    struct yp { internal struct wrapper { } } struct yu { }
    struct yv { internal struct wrapper { } } struct za { }
    struct zb { internal struct wrapper { } } struct zg { }
    struct zh { internal struct wrapper { } }
}
namespace boost._bi
{
    struct im { } struct vo { } struct vp { } struct vq { } struct vs { } struct vu { }
    struct wg { } struct wi { } struct wq { } struct ws { } struct wy { } struct wz { }
    struct xf { } struct xm { } struct xs { } struct xy { } struct ye { } struct yk { }
    struct yq { } struct yw { } struct zc { } struct zi { }
}
namespace boost.detail
{
    /// <summary>
    /// These are empty structs here, whereas in boost, shared_count holds a pointer to an
    /// sp_counted_base that keeps a shared_ptr's use and weak counts.
    /// </summary>
    struct shared_count { } struct sp_any_pointer { } struct sp_counted_base { } struct xg { }
}
namespace boost.exception_detail
{
    struct error_info_container { } struct HrBase { }
}
namespace boost.foreach_detail_
{
    struct auto_any_base { }
}
namespace boost.io
{
    struct je { }
}
namespace boost.io.detail
{
    struct ql { } struct ts { }
}
namespace boost.io.gg
{
    struct No_Op { }
}
namespace boost.optional_detail
{
    struct ru { }
}
namespace boost.optional_ns
{
    struct in_place_init_if_t { internal struct init_tag { } }
    struct in_place_init_t { internal struct init_tag { } }
}
