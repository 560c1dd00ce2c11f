// Stands for the native C++ runtime, STL, boost and expat internals that the decompiled
// ControlServer code (Module1.cs, ControlServer.serialization.expat.cs) points at: opaque
// types and functions that do no work, only so that code compiles; it is never run.
using System;
using std;

internal partial class Module1
{
    // libc and the MSVC runtime
    internal static unsafe void* memcpy(void* dst, void* src, uint n) => throw new NotSupportedException();
    /// <summary>
    /// Like memcpy, these throw NotSupportedException in this stub, whereas the C library moves,
    /// fills or compares n bytes.
    /// </summary>
    internal static unsafe void* memmove(void* dst, void* src, uint n) => throw new NotSupportedException();
    internal static unsafe void* memset(void* dst, int c, uint n) => throw new NotSupportedException();
    internal static unsafe int memcmp(void* a, void* b, uint n) => throw new NotSupportedException();
    /// <summary>
    /// This stub throws instead of returning the number of bytes before the terminating zero, as C
    /// strlen does.
    /// </summary>
    internal static unsafe uint strlen(sbyte* s) => throw new NotSupportedException();
    /// <summary>
    /// C++ operator new allocates size bytes and delete releases them; here both only throw
    /// NotSupportedException.
    /// </summary>
    internal static unsafe void* @new(uint size) => throw new NotSupportedException();
    internal static unsafe void delete(void* p, uint size) => throw new NotSupportedException();
    internal static unsafe void __ExceptionPtrCopy(void* dst, void* src) => throw new NotSupportedException();
    internal static unsafe void __ExceptionPtrDestroy(void* p) => throw new NotSupportedException();
    internal static unsafe int __std_type_info_compare(__std_type_info_data* a, __std_type_info_data* b) => throw new NotSupportedException();
    internal static void _invalid_parameter_noinfo_noreturn() => throw new NotSupportedException();
    internal static void fpl() => throw new NotSupportedException();
    internal static int fpn(bool init) => throw new NotSupportedException();

    // ControlServer's own native code: std::string, locale, list and boost internals
    internal static uint bha;
    internal static unsafe HdBase* csy(HdBase* a, sbyte* p, uint n) => throw new NotSupportedException();
    internal static unsafe HdBase* csy(HdBase* a, HdBase* b, uint off, uint n) => throw new NotSupportedException();
    internal static unsafe void csy(hd* a, uint n, sbyte c) => throw new NotSupportedException();
    internal static unsafe void csy(hd* a, sbyte* p, uint n) => throw new NotSupportedException();
    internal static unsafe HdBase* cvm(HdBase* a, sbyte* p, uint n) => throw new NotSupportedException();
    internal static unsafe HdBase* cvm(HdBase* a, HdBase* b, uint off, uint n) => throw new NotSupportedException();
    internal static unsafe void css(HdBase* a, uint n, sbyte c) => throw new NotSupportedException();
    internal static unsafe void css(hd* a, uint n, sbyte c) => throw new NotSupportedException();
    internal static unsafe void dgc(hd* a, uint n) => throw new NotSupportedException();
    internal static unsafe void cvk(HdBase* a, bool built, uint size) => throw new NotSupportedException();
    internal static unsafe hd* elu(hd* a, uint off, hd* b, uint roff, uint n) => throw new NotSupportedException();
    internal static unsafe void fpe(kz* os, int x) => throw new NotSupportedException();
    internal static unsafe void cls(locale* a, locale* b) => throw new NotSupportedException();
    internal static unsafe void clr(locale* a) => throw new NotSupportedException();
    internal static unsafe void fsr(boost.optional_detail.ru* a, locale* b) => throw new NotSupportedException();
    internal static unsafe boost.io.detail.ql* fst(boost.io.detail.ql* a, boost.io.detail.ql* b) => throw new NotSupportedException();
    internal static unsafe MuBase* cyy(LwBase* a, int b, int c) => throw new NotSupportedException();
    internal static unsafe MvBase* cze(LxBase* a, int b, int c) => throw new NotSupportedException();
    internal static unsafe mv* cze(lx* a, void* b, void* c) => throw new NotSupportedException();
    internal static unsafe void cll(void* p, uint n, uint size) => throw new NotSupportedException();
    internal static unsafe void cwa(IzBase* a) => throw new NotSupportedException();
    internal static unsafe void cwg(JaBase* a) => throw new NotSupportedException();
    internal static unsafe void cwi(JdBase* a, JdBase* b) => throw new NotSupportedException();
    internal static unsafe void cuh(JdBase* a) => throw new NotSupportedException();
    internal static unsafe void cte(IhBase* a) => throw new NotSupportedException();
    internal static unsafe void foc(LcBase* a) => throw new NotSupportedException();
    internal static unsafe void cmo(boost.detail.sp_counted_base* a) => throw new NotSupportedException();
    internal static unsafe void csm(boost.exception_detail.HrBase* a, boost.exception_detail.error_info_container* b) => throw new NotSupportedException();

    // std::basic_streambuf's pointer accessors and setters
    internal static unsafe sbyte* fof(LbBase* a) => throw new NotSupportedException();
    internal static unsafe sbyte* foi(LbBase* a) => throw new NotSupportedException();
    internal static unsafe sbyte* fol(LbBase* a) => throw new NotSupportedException();
    internal static unsafe sbyte* fom(LbBase* a) => throw new NotSupportedException();
    internal static unsafe sbyte* fon(LbBase* a) => throw new NotSupportedException();
    internal static unsafe sbyte* foo(LbBase* a) => throw new NotSupportedException();
    internal static unsafe sbyte* fop(LbBase* a) => throw new NotSupportedException();
    internal static unsafe void fok(LbBase* a, int n) => throw new NotSupportedException();
    internal static unsafe void fog(LbBase* a, sbyte* first, sbyte* last) => throw new NotSupportedException();
    internal static unsafe void fog(LbBase* a, sbyte* first, sbyte* next, sbyte* last) => throw new NotSupportedException();
    internal static unsafe void foj(LbBase* a, sbyte* first, sbyte* next, sbyte* last) => throw new NotSupportedException();
}
