// Stands for the native C++ runtime, STL, boost and expat internals that the decompiled
// ControlServer code (Module1.cs, ControlServer.serialization.expat.cs) points at: opaque
// types and functions that do no work, only so that code compiles; it is never run.

namespace std
{
    struct _Container_base0 { } struct _Container_base12 { } struct _Container_proxy { }
    struct ek { } struct exception { } struct exception_ptr { } struct fx { } struct fy { }
    struct hd { } struct _Iterator_base0 { } struct _Iterator_base12 { } struct iz { }
    struct ja { } struct kz { } struct li { } struct locale { } struct lx { } struct mv { }
    struct ns { } struct nt { } struct of { } struct _One_then_variadic_args_t { }
    struct _Really_trivial_ptr_iterator_tag { } struct ry { } struct sc { } struct se { }
    struct __std_type_info_data { } struct type_info { }
}
