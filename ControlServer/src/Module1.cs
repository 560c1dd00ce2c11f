/*
 * Low-level helpers that work on raw pointers and fixed byte offsets: wrappers for character and
 * byte copy, move, compare and length around memcpy, memmove, memcmp and strlen; a size-checked
 * allocator; and routines that set up, copy, compare and release small structures by writing their
 * words directly. AllocateBytes is the one allocator here, used by AllocateKx and by the growth
 * path of WriteChar, and blocks it returns are handed back through cll. ReadChar, UngetChar,
 * WriteChar and ClearKw all work on the same object. They keep a high-water pointer at offset 56
 * and mode bits at offset 60, and they move its pointers through the foo, fop, fol, fom, foi, fog,
 * foj and fok calls. Several Init routines zero an object before passing it to another routine and
 * have a Destroy counterpart that releases the pointer stored at offset 0.
 */
using System.Runtime.InteropServices;
using boost;
using std;

partial class Module1
{

    /// <summary>
    /// Fills a three-field record in place: the filename pointer at offset 0, the line at offset 4
    /// and the function pointer at offset 8. These offsets and the uint address arithmetic assume
    /// 4-byte pointers. The same pointer is returned so the call can be chained.
    /// </summary>
    internal static unsafe trace.point* InitTracePoint(trace.point* a, sbyte* _filename, int _line, sbyte* _function)
    {
        *(sbyte**)a = _filename;
        *(int*)((uint)a+4) = _line;
        *(sbyte**)((uint)a+8) = _function;
        return a;
    }


    internal static unsafe void DestroyExceptionPtr(exception_ptr* a)
    {
        // The object is passed to __ExceptionPtrDestroy as an untyped address, so the
        // exception_ptr layout is never touched here.
        __ExceptionPtrDestroy((void*)a);
        return;
    }


    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe exception_ptr* AssignExceptionPtr(exception_ptr* a, exception_ptr* _Rhs)
    {
        // The copy is delegated to __ExceptionPtrCopy, and the left operand is returned so
        // assignments can be chained.
        __ExceptionPtrCopy((void*)a, (void*)_Rhs);
        return (exception_ptr*)a;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TypeInfoEquals(type_info* a, type_info* _Other)
    {
        int c;
        // The comparison starts 4 bytes into each type_info, skipping the first word. A result of
        // 0 from __std_type_info_compare means equal, so only 0 produces true.
        int d = __std_type_info_compare((__std_type_info_data*)((uint)a+4), (__std_type_info_data*)((uint)_Other+4));
        if ((d == 0))
        {
            c = 1;
        }
        else
        {
            c = 0;
        }
        bool b = c != 0;
        return b;
    }


    internal static unsafe char* WideMemCopy(char* _S1, char* _S2, uint _N)
    {
        // The count is in characters, so it is doubled into bytes for memcpy. For example, 5
        // characters copy 10 bytes. Unlike CopyChars, a zero count still reaches memcpy.
        char* a = (char*)memcpy((void*)_S1, (void*)_S2, ((uint)_N*2));
        return a;
    }


    internal static unsafe char* wmemmove(char* _S1, char* _S2, uint _N)
    {
        // Like WideMemCopy, but memmove keeps overlapping source and destination ranges correct.
        char* a = (char*)memmove((void*)_S1, (void*)_S2, ((uint)_N*2));
        return a;
    }


    internal static uint MaxUnsignedInt()
    {
        uint a = uint.MaxValue;
        return a;
    }


    internal static long MaxLong()
    {
        long a = long.MaxValue;
        return a;
    }


    internal static unsafe void* PlacementNew(uint _Size, void* _Where)
    {
        // _Size is ignored, and the caller's storage address comes back unchanged.
        void* a = _Where;
        return a;
    }


    internal static unsafe void delete(void* A_0, void* A_1)
    {
        return;
    }


    internal static unsafe char* CopyChars(char* _First1, char* _First2, uint _Count)
    {
        char* b;
        // A zero count returns the destination unchanged without calling memcpy. Otherwise the
        // count is doubled into bytes, so 3 characters copy 6 bytes.
        if ((_Count == 0))
        {
            b = _First1;
        }
        else
        {
            b = (char*)memcpy((void*)_First1, (void*)_First2, ((uint)_Count*2));
        }
        char* a = b;
        return a;
    }


    internal static unsafe char* MoveChars(char* _First1, char* _First2, uint _Count)
    {
        char* b;
        // Same as CopyChars with memmove, so the ranges may overlap. A zero count returns _First1
        // without calling memmove.
        if ((_Count == 0))
        {
            b = _First1;
        }
        else
        {
            b = (char*)memmove((void*)_First1, (void*)_First2, ((uint)_Count*2));
        }
        char* a = b;
        return a;
    }


    internal static unsafe void AssignChar(char* _Left, char* _Right)
    {
        *_Left = *_Right;
        return;
    }


    internal static unsafe int CompareBytes(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        int b;
        // A zero count reports equality (0) without calling memcmp. Otherwise the sign of memcmp's
        // result orders the two byte ranges.
        if ((_Count == 0))
        {
            b = 0;
        }
        else
        {
            b = memcmp((void*)_First1, (void*)_First2, _Count);
        }
        int a = b;
        return a;
    }


    internal static unsafe uint CStringLength(sbyte* _First)
    {
        int b;
        // An empty string, whose first byte is 0, returns 0 without calling strlen. The int result
        // is then widened back to uint.
        if ((0 == *_First))
        {
            b = 0;
        }
        else
        {
            b = (int)strlen(_First);
        }
        uint a = ((uint)b);
        return a;
    }


    internal static unsafe sbyte* CopyNarrow(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        sbyte* b;
        // A zero count skips memcpy and returns the destination. Here the count is already in
        // bytes, with no scaling.
        if ((_Count == 0))
        {
            b = _First1;
        }
        else
        {
            b = (sbyte*)memcpy((void*)_First1, (void*)_First2, _Count);
        }
        sbyte* a = b;
        return a;
    }


    internal static unsafe sbyte* MoveNarrow(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        sbyte* b;
        // The overlap-safe counterpart of CopyNarrow. A zero count skips memmove.
        if ((_Count == 0))
        {
            b = _First1;
        }
        else
        {
            b = (sbyte*)memmove((void*)_First1, (void*)_First2, _Count);
        }
        sbyte* a = b;
        return a;
    }


    internal static unsafe sbyte* FillNarrow(sbyte* _First, uint _Count, sbyte _Ch)
    {
        // _Ch is widened to int because memset takes an int fill value. Only its low byte is
        // written into each of the _Count bytes.
        sbyte* a = (sbyte*)memset((void*)_First, ((int)_Ch), _Count);
        return a;
    }


    internal static unsafe void AssignNarrow(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
        return;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NarrowEquals(sbyte* _Left, sbyte* _Right)
    {
        int b;
        // Compares one byte at each address, not whole strings.
        if ((*_Left == *_Right))
        {
            b = 1;
        }
        else
        {
            b = 0;
        }
        bool a = b != 0;
        return a;
    }


    internal static unsafe sbyte ToSByte(int* _Meta)
    {
        // Truncates the int to its low byte. For example, 0x141 becomes 0x41.
        sbyte a = ((sbyte)*_Meta);
        return ((sbyte)a);
    }


    internal static unsafe int ToIntByte(sbyte* _Ch)
    {
        // Going through byte zero-extends the value, so a stored -1 becomes 255, not -1. This
        // keeps every real byte value apart from the -1 result used by ReadChar and the other
        // stream routines.
        int a = ((int)((byte)*_Ch));
        return a;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IntEquals(int* _Left, int* _Right)
    {
        int b;
        if ((*_Left == *_Right))
        {
            b = 1;
        }
        else
        {
            b = 0;
        }
        bool a = b != 0;
        return a;
    }


    internal static unsafe int ResolveMeta(int* _Meta)
    {
        // d is fixed at -1, so the inner d == 0 test is always false and an input of -1 yields 0.
        // Any other value passes through: 65 returns 65, and -1 returns 0.
        int d = -1;
        int a;
        if ((*_Meta != -1))
        {
            a = *_Meta;
        }
        else
        {
            int c;
            if ((d == 0))
            {
                c = 1;
            }
            else
            {
                c = 0;
            }
            a = c;
        }
        int b = a;
        return ((int)((int)b));
    }


    internal static int NegativeOne()
    {
        int a = -1;
        return a;
    }


    internal static unsafe void DestroyContainerBase(_Container_base0* a)
    {
        return;
    }


    internal static unsafe void SwapContainerBase(_Container_base0* a, _Container_base0* A_0)
    {
        return;
    }


    internal static unsafe void DestroyIteratorBase(_Iterator_base0* a, void* A_0)
    {
        return;
    }


    internal static unsafe _Container_base0* GetIteratorContainer(_Iterator_base0* a)
    {
        _Container_base0* b = null;
        return b;
    }


    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe _Container_base12* AssignParentContainer(_Container_base12* a, _Container_base12* A_0)
    {
        *(int*)a = 0;
        return (_Container_base12*)a;
    }


    internal static unsafe void BindIterator(_Iterator_base12* a, _Container_base12* _Parent)
    {
        // A null parent leaves the iterator untouched. Otherwise the iterator's first word takes
        // the proxy pointer stored in the parent's first word.
        if ((_Parent != null))
        {
            _Container_proxy* b = *(_Container_proxy**)_Parent;
            *(_Container_proxy**)a = b;
        }
        return;
    }


    internal static unsafe void* AllocateBytes(uint _Count, uint _Sz, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation)
    {
        void* a = null;
        uint b;
        uint c;
        uint d;
        void* e;
        // A zero count returns null without allocating anything.
        if ((_Count == 0))
        {
            e = a;
        }
        else
        {
            uint f = uint.MaxValue;
            // Dividing uint.MaxValue by _Sz finds the largest count whose byte size still fits in
            // 32 bits. Larger counts go to fpl before the multiplication. For _Sz 4 the limit is
            // 1073741823.
            uint g = (uint)(f / _Sz);
            if ((g < _Count))
            {
                fpl();
            }
            b = ((uint)(_Count * _Sz));
            // Only requests flagged for alignment and at least 4096 bytes take the over-allocating
            // path. Smaller requests get a plain @new of exactly b bytes.
            if ((_Try_aligned_allocation && (4096 <= b)))
            {
                // 35 extra bytes cover up to 31 bytes of alignment slack plus a 4-byte slot for
                // the raw pointer. If adding 35 wraps past uint.MaxValue, d is not greater than b
                // and fpl is called.
                d = ((uint)(b+35));
                if ((d <= b))
                {
                    fpl();
                }
                c = (uint)@new(d);
                if ((c == 0))
                {
                    _invalid_parameter_noinfo_noreturn();
                }
                // Rounds c+35 down to a multiple of 32 with mask 0xFFFFFFE0, then stores the raw
                // block address in the 4 bytes just below the aligned pointer. For c = 0x1000, the
                // returned address is 0x1020 and the raw address sits at 0x101C.
                a = (void*)((uint)((uint)((uint)c+35)&4294967264));
                *(uint*)((uint)a+unchecked((uint)-4)) = ((uint)c);
            }
            else
            {
                a = (void*)@new(b);
                if ((a == null))
                {
                    _invalid_parameter_noinfo_noreturn();
                }
            }
            e = a;
        }
        return e;
    }


    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe HandleBase* AssignHandle(HandleBase* a, HandleBase* A_0)
    {
        return (HandleBase*)a;
    }


    internal static unsafe locale* InitLocale(locale* a)
    {
        // Stores the value returned by fpn(true) in the word at offset 4. The first word is left
        // as it was.
        int b = fpn(true);
        *(int*)((uint)a+4) = b;
        return (locale*)a;
    }


    internal static unsafe void DestroyException(exception* A_0)
    {
        return;
    }


    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe HolderBase* AssignHolder(HolderBase* a, HolderBase* A_0)
    {
        return (HolderBase*)a;
    }


    internal static unsafe void ReleaseSharedCount(boost.detail.shared_count* a)
    {
        // cmo runs only when the first word holds a non-null pointer. A zeroed object needs no
        // release.
        if ((null != *(boost.detail.sp_counted_base**)a))
        {
            cmo(*(boost.detail.sp_counted_base**)a);
        }
        return;
    }


    internal static void ReleaseAnyPointers(boost.detail.sp_any_pointer A_0, boost.detail.sp_any_pointer A_1, boost.detail.sp_any_pointer A_2)
    {
        return;
    }


    internal static unsafe void ReleaseSharedPtr(IeBase* a)
    {
        // The count object lives 4 bytes into the IeBase, so only that field is released. As in
        // ReleaseSharedCount, a null pointer there skips cmo.
        boost.detail.shared_count* b = (boost.detail.shared_count*)((uint)a+4);
        if ((null != *(boost.detail.sp_counted_base**)b))
        {
            cmo(*(boost.detail.sp_counted_base**)b);
        }
        return;
    }


    internal static unsafe boost.optional_ns.in_place_init_t* InPlaceInit(boost.optional_ns.in_place_init_t* a, boost.optional_ns.in_place_init_t.init_tag A_0)
    {
        return (boost.optional_ns.in_place_init_t*)a;
    }


    internal static void NoOpInit()
    {
        return;
    }


    internal static unsafe boost.optional_ns.in_place_init_if_t* InPlaceInitIf(boost.optional_ns.in_place_init_if_t* a, boost.optional_ns.in_place_init_if_t.init_tag A_0)
    {
        return (boost.optional_ns.in_place_init_if_t*)a;
    }


    internal static void NoOpInitIf()
    {
        return;
    }


    internal static unsafe void DestroyIhState(IhBase* a)
    {
        // Both calls act on the member at offset 104: cte first, then foc.
        cte((IhBase*)((uint)a+104));
        foc((LcBase*)((uint)a+104));
        return;
    }


    internal static unsafe CcBase* CopyCc(CcBase* a)
    {
        return (CcBase*)a;
    }


    internal static unsafe FgBase* CopyFg(FgBase* a)
    {
        return (FgBase*)a;
    }


    internal static unsafe FfBase* CopyFf(FfBase* a)
    {
        return (FfBase*)a;
    }


    internal static unsafe boost.function_base* ClearFunctionBase(boost.function_base* a)
    {
        *(int*)a = 0;
        return (boost.function_base*)a;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEmptyFunction(boost.function_base* a)
    {
        int c;
        // The object counts as empty exactly when its first word is 0.
        if ((*(int*)a == 0))
        {
            c = 1;
        }
        else
        {
            c = 0;
        }
        bool b = c != 0;
        return b;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasFunctionFlag(boost.function_base* a)
    {
        // Tests only the lowest bit of the first word. The other bits are ignored.
        bool b = (*(int*)a & 1) != 0;
        return b;
    }


    internal static unsafe void DestroyIi(IiBase* a)
    {
        cuh((JdBase*)a);
        return;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AutoAnyFalse(boost.foreach_detail_.auto_any_base* a)
    {
        bool b = false;
        return b;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ResetFlag(bool* b)
    {
        *b = false;
        bool a = false;
        return a;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNullPtr(void* A_0)
    {
        bool a = false;
        return a;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCatalogConfigValid(xmlCatalogConfig* A_0)
    {
        bool a = true;
        return a;
    }


    internal static ConfigPluginTypes.Parameter_FullName CreateParameterFullName(string sectionName, string parameterName)
    {
        var fullName = new ConfigPluginTypes.Parameter_FullName();
        fullName.pubSectionName = sectionName;
        fullName.pubParameterName = parameterName;
        return fullName;
    }


    internal static unsafe ControlServer.serializationEngineConfigBuilder* InitSerializationBuilder(ControlServer.serializationEngineConfigBuilder* a)
    {
        MuBase* b;
        *(int*)a = 0;
        *(int*)((uint)a+4) = 0;
        b = (MuBase*)cyy((LwBase*)a, 0, 0);
        *(MuBase**)a = b;
        return (ControlServer.serializationEngineConfigBuilder*)a;
    }


    internal static unsafe IzBase* InitIz(IzBase* a)
    {
        MuBase* b;
        *(int*)a = 0;
        *(int*)((uint)a+4) = 0;
        b = (MuBase*)cyy((LwBase*)a, 0, 0);
        *(MuBase**)a = b;
        return ((IzBase*)a);
    }


    internal static unsafe uint GetJaSize(JaBase* a)
    {
        // Reads the uint at offset 4. The first word, which the Init routines fill, is not
        // involved.
        uint b = *(uint*)((uint)a+4);
        return ((uint)b);
    }


    internal static unsafe JaBase* InitJa(JaBase* a)
    {
        MvBase* b;
        *(int*)a = 0;
        *(int*)((uint)a+4) = 0;
        b = (MvBase*)cze((LxBase*)a, 0, 0);
        *(MvBase**)a = b;
        return (JaBase*)a;
    }


    internal static unsafe void DestroyJd(JdBase* a)
    {
        cuh((JdBase*)a);
        return;
    }


    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe IiBase* AssignIi(IiBase* a, IiBase* f)
    {
        *(int*)a = 0;
        cwi((JdBase*)a, (JdBase*)f);
        return (IiBase*)a;
    }


    internal static unsafe FyBase* AdvanceFy(FyBase* a)
    {
        // The word at offset 4 is a bit index from 0 to 31, and the first word is a pointer to
        // 32-bit words. Past index 31 the index wraps to 0 and the pointer steps 4 bytes to the
        // next word. For example, (p, 31) becomes (p+4, 0), and (p, 7) becomes (p, 8).
        if ((*(uint*)((uint)a+4) < 31))
        {
            *(uint*)((uint)a+4) = *(uint*)((uint)a+4) + 1;
        }
        else
        {
            *(uint*)((uint)a+4) = 0;
            *(int*)a = *(int*)a + 4;
        }
        FyBase* b = (FyBase*)a;
        return b;
    }


    internal static unsafe JmBase* CopyFyToJm(FyBase* a, JmBase* b)
    {
        JmBase* c;
        // Copies both fields, the word pointer and the bit index, so the JmBase refers to the same
        // bit.
        uint d = *(uint*)((uint)a+4);
        uint* e = *(uint**)a;
        *(uint**)b = e;
        *(uint*)((uint)b+4) = d;
        c = (JmBase*)b;
        return c;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FxNotEqual(FxBase* a, FxBase* _Right)
    {
        int b;
        // Two positions match only when both the word pointer and the bit index are equal. The
        // match is then negated, so equal positions return false.
        if (((*(int*)a == *(int*)_Right) && (*(int*)((uint)a+4) == *(int*)((uint)_Right+4))))
        {
            b = 1;
        }
        else
        {
            b = 0;
        }
        int d;
        if ((b == 0))
        {
            d = 1;
        }
        else
        {
            d = 0;
        }
        bool c = d != 0;
        return c;
    }


    internal static unsafe FxBase* AdvanceFx(FxBase* a)
    {
        // Same stepping rule as AdvanceFy: the index goes 0 to 31, then the pointer moves ahead by
        // one 4-byte word.
        if ((*(uint*)((uint)a+4) < 31))
        {
            *(uint*)((uint)a+4) = *(uint*)((uint)a+4) + 1;
        }
        else
        {
            *(uint*)((uint)a+4) = 0;
            *(int*)a = *(int*)a + 4;
        }
        FxBase* b = (FxBase*)a;
        return b;
    }


    internal static unsafe boost.exception_detail.error_info_container* GetErrorInfoContainer(boost.exception_detail.HrBase* a)
    {
        boost.exception_detail.error_info_container* b = *(boost.exception_detail.error_info_container**)a;
        return b;
    }


    internal static unsafe boost.exception_detail.HrBase* AssignHr(boost.exception_detail.HrBase* a, boost.exception_detail.HrBase* x)
    {
        // csm receives the target and the container pointer read from x's first word. The target
        // is returned for chaining.
        csm(a, *(boost.exception_detail.error_info_container**)x);
        boost.exception_detail.HrBase* b = a;
        return b;
    }


    internal static unsafe boost.exception_detail.HrBase* ClearHr(boost.exception_detail.HrBase* a)
    {
        *(int*)a = 0;
        return (boost.exception_detail.HrBase*)a;
    }


    internal static unsafe void ResizeHd(HdBase* a, uint _Newsize)
    {
        // Passes 0 as the fill byte for any positions added by growth.
        css(a, _Newsize, (sbyte)0);
        return;
    }


    internal static unsafe uint GetHdSize(HdBase* a)
    {
        // The size lives at offset 16. The value at offset 20 is what the buffer accessors compare
        // with 16.
        uint b = *(uint*)((uint)a+16);
        return b;
    }


    internal static unsafe DkBase* GetHdBufferDk(HdBase* a, DkBase* b)
    {
        LuBase* c = (LuBase*)a;
        sbyte* d;
        // When the value at offset 20 is at least 16, the data lives elsewhere and its pointer
        // sits at offset 0. Below 16, the bytes start at the object itself. For example, 15
        // selects the inline storage and 31 selects the stored pointer.
        if ((16 <= *(uint*)((uint)c+20)))
        {
            d = *(sbyte**)c;
        }
        else
        {
            d = (sbyte*)c;
        }
        *(sbyte**)b = d;
        DkBase* e = (DkBase*)b;
        return e;
    }


    internal static unsafe DxBase* GetHdBufferDx(HdBase* a, DxBase* b)
    {
        // Same selection as GetHdBufferDk, written into a DxBase.
        LuBase* c = (LuBase*)a;
        sbyte* d;
        if ((16 <= *(uint*)((uint)c+20)))
        {
            d = *(sbyte**)c;
        }
        else
        {
            d = (sbyte*)c;
        }
        *(sbyte**)b = d;
        DxBase* e = (DxBase*)b;
        return e;
    }


    internal static unsafe HdBase* AssignHdFromNarrow(HdBase* a, sbyte* _Ptr)
    {
        uint b;
        // The empty check avoids calling strlen when the first byte is 0. The length, not a
        // terminator, tells csy how many bytes to take.
        if ((0 == *_Ptr))
        {
            b = 0;
        }
        else
        {
            b = (uint)strlen(_Ptr);
        }
        HdBase* c = csy(a, _Ptr, b);
        return c;
    }


    internal static unsafe HdBase* AssignHd(HdBase* a, HdBase* _Right)
    {
        // csy gets the source object with start 0 and bha as the count.
        HdBase* b = csy(a, _Right, 0, bha);
        return b;
    }


    internal static unsafe HdBase* AppendHdNarrow(HdBase* a, sbyte* _Ptr)
    {
        uint b;
        // Measures _Ptr the same way as AssignHdFromNarrow and hands the pointer and length to
        // csy.
        if ((0 == *_Ptr))
        {
            b = 0;
        }
        else
        {
            b = (uint)strlen(_Ptr);
        }
        HdBase* c = csy(a, _Ptr, b);
        return c;
    }


    internal static unsafe HdBase* AssignHdFromNarrowPtr(HdBase* a, sbyte* _Ptr)
    {
        // Measures _Ptr with the empty check and passes it to cvm.
        uint b;
        if ((0 == *_Ptr))
        {
            b = 0;
        }
        else
        {
            b = (uint)strlen(_Ptr);
        }
        HdBase* c = cvm(a, _Ptr, b);
        return c;
    }


    internal static unsafe HdBase* SwapHd(HdBase* a, HdBase* _Right)
    {
        // When both arguments are the same object, cvm is not called at all.
        if ((a != _Right))
        {
            cvm(a, _Right, 0, bha);
        }
        HdBase* b = a;
        return b;
    }


    internal static unsafe int ReadChar(KwBase* a)
    {
        int b;
        // A null result from foo yields -1 at once. Otherwise bytes are returned zero-extended, so
        // only the -1 result means that no byte is available.
        if ((foo((LbBase*)a) == null))
        {
            b = -1;
        }
        else
        {
            sbyte* c;
            sbyte** seekhigh = (sbyte**)((uint)a+56);
            int mode = *(int*)((uint)a+60);
            // The fast path applies while foo is below fol, and it returns the byte at foo without
            // moving it.
            if ((foo((LbBase*)a) < fol((LbBase*)a)))
            {
                sbyte* d = foo((LbBase*)a);
                int e = ((int)((byte)*d));
                b = e;
            }
            else if ((((mode & 4) != 0) || (fom((LbBase*)a) == null) || ((fom((LbBase*)a) <= foo((LbBase*)a)) && !(*seekhigh > foo((LbBase*)a)))))
            {
                b = -1;
            }
            else
            {
                // seekhigh is raised to fom if fom is past it. Then foj extends the read range to
                // seekhigh, so bytes written since the last read become readable.
                if ((*seekhigh < fom((LbBase*)a)))
                {
                    *seekhigh = fom((LbBase*)a);
                }
                foj((LbBase*)a, fop((LbBase*)a), foo((LbBase*)a), *seekhigh);
                c = foo((LbBase*)a);
                int l = ((int)((byte)*c));
                b = l;
            }
        }
        return b;
    }


    internal static unsafe int UngetChar(KwBase* a, int _Meta)
    {
        int s = -1;
        int b, c, d;
        bool putBack = false;
        // A byte can be put back only when foo is non-null and lies after fop, so there is a
        // previous position to step back to.
        if (((foo((LbBase*)a) != null) && (foo((LbBase*)a) > fop((LbBase*)a))))
        {
            int g;
            if ((-1 == _Meta))
            {
                g = 1;
            }
            else
            {
                g = 0;
            }
            if (((byte)g != 0))
            {
                putBack = true;
            }
            else
            {
                sbyte i = ((sbyte)_Meta);
                sbyte* h = foo((LbBase*)a) - 1;
                // Putting back a different byte from the one before foo is allowed only while mode
                // bit 2 is clear. A matching byte is always accepted.
                if (((i == *h) || ((*(int*)((uint)a+60) & 2) == 0)))
                {
                    putBack = true;
                }
            }
        }
        if (putBack)
        {
            // fok(-1) steps back one position. The byte there is overwritten only for a real
            // character. A -1 argument leaves it and, through the same path as ResolveMeta,
            // returns 0.
            fok((LbBase*)a, -1);
            int o;
            if ((-1 == _Meta))
            {
                o = 1;
            }
            else
            {
                o = 0;
            }
            if ((o == 0))
            {
                d = _Meta;
                *(foo((LbBase*)a)) = ((sbyte)d);
            }
            if ((_Meta != -1))
            {
                b = _Meta;
            }
            else
            {
                int u;
                if ((s == 0))
                {
                    u = 1;
                }
                else
                {
                    u = 0;
                }
                b = u;
            }
            c = b;
        }
        else
        {
            c = -1;
        }
        return c;
    }


    internal static unsafe int WriteChar(KwBase* a, int _Meta)
    {
        int z = -1;
        sbyte* b;
        uint c;
        sbyte* d;
        uint e;
        uint f;
        int s;
        int* mode = (int*)((uint)a+60);
        sbyte** seekhigh = (sbyte**)((uint)a+56);
        // Mode bit 2 rejects every write with -1. A -1 argument is not stored and returns 0,
        // following ResolveMeta's rule.
        if (((*mode & 2) != 0))
        {
            s = -1;
        }
        else
        {
            int u;
            if ((-1 == _Meta))
            {
                u = 1;
            }
            else
            {
                u = 0;
            }
            if (((byte)u != 0))
            {
                int n;
                if ((_Meta != -1))
                {
                    n = _Meta;
                }
                else
                {
                    int x;
                    if ((z == 0))
                    {
                        x = 1;
                    }
                    else
                    {
                        x = 0;
                    }
                    n = x;
                }
                s = n;
            }
            else
            {
                // With mode bit 8 set, seekhigh past fom causes fog to extend fom to seekhigh
                // before the space check.
                if ((((*mode & 8) != 0) && (fom((LbBase*)a) != null)) && (fom((LbBase*)a) < *seekhigh))
                {
                    fog((LbBase*)a, fon((LbBase*)a), *seekhigh, foi((LbBase*)a));
                }
                // If fom is non-null and below foi, there is room. The byte is stored through fof
                // and returned with no reallocation.
                if (((fom((LbBase*)a) != null) && (fom((LbBase*)a) < foi((LbBase*)a))))
                {
                    *(fof((LbBase*)a)) = ((sbyte)_Meta);
                    s = _Meta;
                }
                else
                {
                    long ab;
                    if ((fom((LbBase*)a) == null))
                    {
                        ab = 0;
                    }
                    else
                    {
                        // f is the current size, foi minus fop, or 0 when fom is null. The growth
                        // e is half of f but at least 32. So f = 0 grows to 32 and f = 100 grows
                        // to 150.
                        ab = foi((LbBase*)a) - fop((LbBase*)a);
                    }
                    f = ((uint)ab);
                    c = f;
                    if (((c / 2) < 32))
                    {
                        e = 32;
                    }
                    else
                    {
                        e = (c / 2);
                    }
                    // e is halved while c+e would pass 2147483647. If halving reaches 0, the write
                    // fails with -1.
                    while (((0 < e) && ((2147483647u - e) < c)))
                    {
                        e = (e / 2);
                    }
                    if ((e == 0))
                    {
                        s = -1;
                    }
                    else
                    {
                        c = (c + e);
                        // Allocation goes through AllocateBytes with element size 1 and alignment
                        // allowed. A new size of 4096 or more therefore gets a 32-byte aligned
                        // block.
                        b = (sbyte*)AllocateBytes(c, 1, true);
                        d = fop((LbBase*)a);
                        if ((0 < f))
                        {
                            memcpy((void*)b, (void*)d, f);
                        }
                        // For a previously empty area, every pointer starts at b. Mode bit 4 gives
                        // the read range a null middle and so leaves it closed, while the other
                        // case opens one readable byte.
                        if ((f == 0))
                        {
                            *seekhigh = b;
                            fog((LbBase*)a, b, b + c);
                            if (((*mode & 4) != 0))
                            {
                                foj((LbBase*)a, b, null, b);
                            }
                            else
                            {
                                foj((LbBase*)a, b, b, b + 1);
                            }
                        }
                        else
                        {
                            *seekhigh = b + (*seekhigh - d);
                            fog((LbBase*)a, b + (fon((LbBase*)a) - d), b + (fom((LbBase*)a) - d), b + c);
                            if (((*mode & 4) != 0))
                            {
                                foj((LbBase*)a, b, null, b);
                            }
                            else
                            {
                                foj((LbBase*)a, b, b + (foo((LbBase*)a) - d), fom((LbBase*)a) + 1);
                            }
                        }
                        // The old block is released only when mode bit 1 says the object owns it.
                        // The bit is then set because the new block comes from AllocateBytes.
                        if (((*mode & 1) != 0))
                        {
                            cll((void*)d, f, 1);
                        }
                        *mode = (*mode | 1);
                        *(fof((LbBase*)a)) = ((sbyte)_Meta);
                        s = _Meta;
                    }
                }
            }
        }
        return s;
    }


    internal static unsafe KxBase* IdentityKx(KxBase* a)
    {
        return (KxBase*)a;
    }


    internal static unsafe void DestroyLh(LhBase* a)
    {
        MuBase* b = *(MuBase**)a;
        // Releases the pointer that InitLh stored at offset 0 by passing it to cll with the count
        // 1 and the fixed value 188.
        cll((void*)b, 1, 188);
        return;
    }


    internal static unsafe void DestroyLi(LiBase* a)
    {
        MvBase* b = *(MvBase**)a;
        // Releases the pointer that InitLi stored at offset 0 by passing it to cll with the count
        // 1 and the fixed value 32.
        cll((void*)b, 1, 32);
        return;
    }


    internal static unsafe void DestroyLl(LlBase* a)
    {
        return;
    }


    internal static unsafe void DestroyLm(LmBase* a)
    {
        return;
    }


    internal static unsafe void* DeleteLocale(locale* a, uint A_0)
    {
        // clr always runs. Bit 0 of A_0 decides whether delete is then called with size 8. The
        // object's address is returned either way.
        clr(a);
        if ((0 != (A_0 & 1)))
        {
            delete((void*)a, 8u);
        }
        void* b = (void*)a;
        return b;
    }


    internal static unsafe void DestroyLp(LpBase* a)
    {
        return;
    }


    internal static unsafe void DestroyLq(LqBase* a)
    {
        return;
    }


    internal static unsafe void DestroyLt(LtBase* a)
    {
        return;
    }


    internal static unsafe void DestroyLu(LuBase* a)
    {
        return;
    }


    internal static unsafe void DestroyLw(LwBase* a)
    {
        MuBase* b = *(MuBase**)a;
        // Same release as DestroyLh, applied to the pointer at offset 0.
        cll((void*)b, 1, 188);
        return;
    }


    internal static unsafe LhBase* InitLh(LhBase* a)
    {
        MuBase* b;
        *(int*)a = 0;
        *(int*)((uint)a+4) = 0;
        b = (MuBase*)cyy((LwBase*)a, 0, 0);
        *(MuBase**)a = b;
        return (LhBase*)a;
    }


    internal static unsafe void DestroyIz(IzBase* a)
    {
        cwa(a);
        return;
    }


    internal static unsafe uint* GetLxPointer(LxBase* a)
    {
        // Returns the address of the word at offset 4, not its value.
        uint* b = (uint*)((uint)a+4);
        return b;
    }


    internal static unsafe void DestroyLx(LxBase* a)
    {
        MvBase* b = *(MvBase**)a;
        cll((void*)b, 1, 32);
        return;
    }


    internal static unsafe LiBase* InitLi(LiBase* a)
    {
        MvBase* b;
        *(int*)a = 0;
        *(int*)((uint)a+4) = 0;
        b = (MvBase*)cze((LxBase*)a, 0, 0);
        *(MvBase**)a = b;
        return (LiBase*)a;
    }


    internal static unsafe void DestroyJa(JaBase* a)
    {
        cwg(a);
        return;
    }


    internal static unsafe LyBase* CopyJaToLy(JaBase* a, LyBase* b)
    {
        LyBase* c;
        // Only the first word, the stored MvBase pointer, is copied.
        MvBase* d = *(MvBase**)a;
        *(MvBase**)b = d;
        c = (LyBase*)b;
        return c;
    }


    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe JdBase* AssignJd(JdBase* a, JdBase* f)
    {
        *(int*)a = 0;
        cwi(a, f);
        return (JdBase*)a;
    }


    internal static unsafe void IncrementFx(FxBase* a)
    {
        // The same wrap-at-31 step as AdvanceFx, without returning the object.
        if ((*(uint*)((uint)a+4) < 31))
        {
            *(uint*)((uint)a+4) = *(uint*)((uint)a+4) + 1;
        }
        else
        {
            *(uint*)((uint)a+4) = 0;
            *(int*)a = *(int*)a + 4;
        }
        return;
    }


    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FxEquals(FxBase* a, FxBase* _Right)
    {
        int b;
        // True only when the word pointer and the bit index both match.
        if (((*(int*)a == *(int*)_Right) && (*(int*)((uint)a+4) == *(int*)((uint)_Right+4))))
        {
            b = 1;
        }
        else
        {
            b = 0;
        }
        bool c = b != 0;
        return c;
    }


    internal static unsafe uint BitmaskJm(JmBase* a)
    {
        // Shifts 1 left by the bit index, so index 5 gives 32 and index 31 gives 0x80000000.
        uint b = (uint)(1u << *(int*)((uint)a+4));
        return b;
    }


    internal static unsafe uint* GetJmWords(JmBase* a)
    {
        uint* b = *(uint**)a;
        return b;
    }


    internal static unsafe JmBase* AssignJm(JmBase* a, MhBase* _Right)
    {
        uint* b;
        // Copies the pointer and index out of _Right, so the two afterwards refer to the same
        // position.
        uint c = *(uint*)((uint)_Right+4);
        b = *(uint**)_Right;
        *(uint**)a = b;
        *(uint*)((uint)a+4) = c;
        return (JmBase*)a;
    }


    internal static unsafe void DestroyLtBxty(LtBase._Bxty* a)
    {
        return;
    }


    internal static unsafe void DestroyLuBxty(LuBase._Bxty* a)
    {
        return;
    }


    internal static unsafe DkBase* InitDk(DkBase* a, sbyte* _Parg, std._Container_base0* _Pstring)
    {
        *(sbyte**)a = _Parg;
        return (DkBase*)a;
    }


    internal static unsafe sbyte* GetDxPtr(DxBase* a)
    {
        sbyte* b = *(sbyte**)a;
        return b;
    }


    internal static unsafe DxBase* InitDx(DxBase* a, sbyte* _Parg, std._Container_base0* _Pstring)
    {
        *(sbyte**)a = _Parg;
        return (DxBase*)a;
    }


    internal static unsafe sbyte* ReturnMoValue(MoBase* a, sbyte* _Val)
    {
        sbyte* b = _Val;
        return ((sbyte*)b);
    }


    internal static unsafe sbyte* ReturnMoValueAlt(MoBase* a, sbyte* _Val)
    {
        sbyte* b = _Val;
        return ((sbyte*)b);
    }


    internal static unsafe MoBase* CopyMo(MoBase* a, MoBase* b, NilType A_0)
    {
        MoBase* c = b;
        return (MoBase*)c;
    }


    internal static unsafe uint* GetLmOffset20(LmBase* a)
    {
        uint* b = (uint*)((uint)a+20);
        return b;
    }


    internal static unsafe uint* GetLmOffset16(LmBase* a)
    {
        uint* b = (uint*)((uint)a+16);
        return b;
    }


    internal static unsafe uint* GetLmOffset16Alt(LmBase* a)
    {
        uint* b = (uint*)((uint)a+16);
        return b;
    }


    internal static unsafe LuBase* CastLu(LmBase* a)
    {
        LuBase* b = (LuBase*)a;
        return (LuBase*)b;
    }


    internal static unsafe LuBase* CastLuFromLm(LmBase* a)
    {
        LuBase* b = (LuBase*)a;
        return ((LuBase*)b);
    }


    internal static unsafe MoBase* CastMo(LmBase* a)
    {
        MoBase* b = (MoBase*)a;
        return (MoBase*)b;
    }


    internal static unsafe MoBase* CastMoFromLm(LmBase* a)
    {
        MoBase* b = (MoBase*)a;
        return ((MoBase*)b);
    }


    internal static unsafe void ClearLmAlloc(LmBase* a, MoBase* _Al)
    {
        return;
    }


    internal static unsafe void ResetLmAlloc(LmBase* a, MoBase* _Al)
    {
        return;
    }


    internal static unsafe HdBase* AssignHdPtr(HdBase* a, sbyte* _Ptr)
    {
        uint b;
        if ((0 == *_Ptr))
        {
            b = 0;
        }
        else
        {
            b = (uint)strlen(_Ptr);
        }
        HdBase* c = cvm(a, _Ptr, b);
        return c;
    }


    internal static unsafe HdBase* AssignHdFrom(HdBase* a, HdBase* _Right)
    {
        HdBase* b = cvm(a, _Right, 0, bha);
        return b;
    }


    internal static unsafe HdBase* AppendHd(HdBase* a, HdBase* _Right)
    {
        HdBase* b = csy(a, _Right, 0, bha);
        return b;
    }


    internal static unsafe void MoveHd(HdBase* a, HdBase* _Right)
    {
        sbyte** b;
        uint c;
        // If the value at offset 20 is below 16, the data is inline, and size+1 bytes are copied
        // with memmove. For a size of 5, that is 6 bytes.
        uint e = *(uint*)((uint)_Right+20);
        if ((e < 16))
        {
            c = ((uint)(*(uint*)((uint)_Right+16)+1));
            if ((c != 0))
            {
                memmove((void*)a, (void*)_Right, c);
            }
        }
        else
        {
            // For external storage the pointer moves into a, and _Right's pointer slot is set to
            // null. After that, only a refers to the block.
            b = (sbyte**)a;
            if ((b != null))
            {
                *b = *(sbyte**)_Right;
            }
            *(sbyte**)_Right = null;
        }
        *(uint*)((uint)a+16) = *(uint*)((uint)_Right+16);
        *(uint*)((uint)a+20) = *(uint*)((uint)_Right+20);
        cvk(_Right, false, 0);
        return;
    }


    internal static unsafe void ClearKw(KwBase* a)
    {
        // Bit 1 of the mode means the area was allocated by the object. The range from fop to foi
        // is then released. When fom is null, fol is used as the end instead.
        int b = *(int*)((uint)a+60) & 1;
        sbyte* d;
        uint e;
        sbyte* f;
        if ((0 != b))
        {
            sbyte* g = fom((LbBase*)a);
            if ((g != null))
            {
                d = foi((LbBase*)a);
            }
            else
            {
                d = fol((LbBase*)a);
            }
            e = (uint)((uint)d-(uint)fop((LbBase*)a));
            f = fop((LbBase*)a);
            cll((void*)f, e, 1);
        }
        // Every pointer and seekhigh are cleared, and bit 1 is dropped with & -2. Each other mode
        // bit is kept.
        foj((LbBase*)a, null, null, null);
        fog((LbBase*)a, null, null);
        *(int*)((uint)a+56) = 0;
        *(int*)((uint)a+60) = (*(int*)((uint)a+60) & -2);
        return;
    }


    internal static unsafe sbyte* AllocateKx(KxBase* a, uint _Count)
    {
        // Element size 1 means _Count is in bytes. Counts of 4096 or more take AllocateBytes'
        // aligned path.
        sbyte* b = (sbyte*)AllocateBytes(_Count, 1, true);
        return b;
    }


    internal static unsafe void DeallocateKx(KxBase* a, sbyte* _Ptr, uint _Count)
    {
        // Passes the pointer and byte count to cll with element size 1, the same way ClearKw and
        // WriteChar release stream memory.
        cll((void*)_Ptr, _Count, 1);
        return;
    }


    internal static unsafe long SumGf(GfBase* a)
    {
        // Adds the 64-bit values at offsets 0 and 8. For example, 10 and 5 give 15.
        long b = *(long*)a + *(long*)((uint)a+8);
        return b;
    }


    internal static unsafe sbyte* IdentityPtr(sbyte* _Val)
    {
        sbyte* a = _Val;
        return ((sbyte*)a);
    }


    internal static unsafe sbyte* IdentityPtrAlt(sbyte* _Val)
    {
        sbyte* a = _Val;
        return ((sbyte*)a);
    }
}
