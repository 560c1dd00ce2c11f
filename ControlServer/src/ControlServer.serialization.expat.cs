/*
 * Low-level helpers that retype, pass through, copy or initialize memory reached through raw
 * pointers, together with one string-padding routine. Most methods either return their argument
 * unchanged, reinterpret an address as another pointer type, or load the pointer stored at offset
 * 0. The copy helpers use fixed byte offsets: the optional value keeps a flag byte at offset 0 and
 * its locale at offset 4. ConstructLocale, CopyOptional and CopyStreamState all follow that
 * layout. The class keeps no fields, so each call touches only the memory passed to it.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Zeroes only the first 4 bytes of the wrapper and returns the same pointer so the call can be
	/// chained; any bytes past offset 4 keep their values.
	/// </summary>
	internal static unsafe boost.wh.wrapper* ClearWrapper(boost.wh.wrapper* a)
	{
		*(int*)a = 0;
		return a;
	}

	/// <summary>
	/// The body is empty: neither argument is read or written, so the destination is left as it
	/// was.
	/// </summary>
	internal static unsafe void ConstructCopy(std.lx* a, std.lx* _Right)
	{
	}

	internal static unsafe void ConstructLocale(boost.optional_detail.ru* a, std.locale* val)
	{
		// The locale goes 4 bytes into a, the offset that CopyOptional and CopyStreamState read a
		// source locale from; the flag byte at offset 0 is not written here.
		cls((std.locale*)((byte*)a + 4), val);
	}

	/// <summary>
	/// Returns one of the two pointers, not a copy of the value. The test is strict, so a tie
	/// returns the left pointer: with 5 and 5 the result is _Left, and with left 7 and right 3 it
	/// is _Right.
	/// </summary>
	internal static unsafe uint* MinOf(uint* _Left, uint* _Right)
	{
		uint* @return;
		if (*_Right < *_Left)
		{
			@return = _Right;
		}
		else
		{
			@return = _Left;
		}
		return @return;
	}

	/// <summary>
	/// Builds res from the size bytes at beg, an optional single prefix character, and fill
	/// characters up to width w. res is first passed to css with 0 and 0. dgc then receives the
	/// final length before the csy calls lay out the parts in order.
	/// </summary>
	internal static unsafe void MakePaddedString(std.hd* res, sbyte* beg, uint size, long w, sbyte fill_char, int f, sbyte prefix_space, [MarshalAs(UnmanagedType.U1)] bool center)
	{
		css(res, 0u, (sbyte)0);
		// If w is zero or negative, or no wider than the content, no fill is used, and the length
		// is size plus 0 or 1 for the prefix.
		if (w <= 0 || (uint)w <= size)
		{
			uint prefixLength;
			if (prefix_space == 0)
			{
				prefixLength = 0u;
			}
			else
			{
				prefixLength = 1u;
			}
			dgc(res, size + prefixLength);
			if (prefix_space != 0)
			{
				csy(res, 1u, prefix_space);
			}
			if (size != 0u)
			{
				csy(res, beg, size);
			}
		}
		else
		{
			// A nonzero prefix_space counts as one character of the width, so it reduces the fill.
			uint prefixLength;
			if (prefix_space == 0)
			{
				prefixLength = 0u;
			}
			else
			{
				prefixLength = 1u;
			}
			// Example: w 8, size 3 and a prefix give 8 - 3 - 1 = 4. Because this branch needs w >
			// size, padding is never negative, and it is 0 when w exceeds size by exactly the
			// prefix.
			long padding = w - size - prefixLength;
			long paddingAfter = 0L;
			long paddingBefore = 0L;
			dgc(res, (uint)w);
			// Centering puts the smaller half after the content: padding 5 gives 3 before and 2
			// after, and padding 4 gives 2 and 2. Without centering, bit 64 of f sends all padding
			// after the content; otherwise it all goes before.
			if (center)
			{
				paddingAfter = padding / 2;
				paddingBefore = padding - paddingAfter;
			}
			else if ((f & 64) != 0)
			{
				paddingAfter = padding;
			}
			else
			{
				paddingBefore = padding;
			}
			// The parts are emitted in a fixed order: fill before, prefix character, content, fill
			// after. The zero checks skip csy calls for empty parts.
			if (paddingBefore != 0L)
			{
				csy(res, (uint)paddingBefore, fill_char);
			}
			if (prefix_space != 0)
			{
				csy(res, 1u, prefix_space);
			}
			if (size != 0u)
			{
				csy(res, beg, size);
			}
			if (paddingAfter != 0L)
			{
				csy(res, (uint)paddingAfter, fill_char);
			}
		}
	}

	/// <summary>
	/// Empty: neither the stream nor the value is used, so nothing is written here.
	/// </summary>
	internal static unsafe void CallPutHead(std.kz* stream, int* value)
	{
	}

	/// <summary>
	/// Reads the int through x at call time and passes it by value to fpe along with the stream.
	/// </summary>
	internal static unsafe void CallPutLast(std.kz* os, int* x)
	{
		Module1.fpe(os, *x);
	}

	/// <summary>
	/// The argument v itself is retyped as the string; a is ignored and nothing is dereferenced.
	/// </summary>
	internal static unsafe std.hd* ResolveArgument(boost._bi.vu* a, boost._bi.im* v)
	{
		return(std.hd*)v;
	}

	/// <summary>
	/// Returns x's own address retyped, which places the wrapped pointer at offset 0 of x; no load
	/// happens through x.
	/// </summary>
	internal static unsafe au.sampleRate** GetPointer(boost.wb* x)
	{
		return(au.sampleRate**)x;
	}

	internal static unsafe std.hd* ResolveArgument(boost._bi.vs* a, boost._bi.im* v)
	{
		return(std.hd*)v;
	}

	internal static unsafe au.dliv1.channel** GetPointer(boost.wc* x)
	{
		return(au.dliv1.channel**)x;
	}

	/// <summary>
	/// Unlike the overloads taking boost._bi.im, this one loads the pointer stored at the start of
	/// v and returns it, so v must hold a valid pointer there.
	/// </summary>
	internal static unsafe std.iz* ResolveArgument(boost._bi.vq* a, boost.fi* v)
	{
		return *(std.iz**)v;
	}

	internal static unsafe std.hd* ResolveArgument(boost._bi.vq* a, boost.fh* v)
	{
		return *(std.hd**)v;
	}

	internal static unsafe std.iz* ResolveArgument(boost._bi.vp* a, boost.fi* v)
	{
		return *(std.iz**)v;
	}

	internal static unsafe std.hd* ResolveArgument(boost._bi.vp* a, boost.fh* v)
	{
		return *(std.hd**)v;
	}

	internal static unsafe std.iz* ResolveArgument(boost._bi.vo* a, boost.fi* v)
	{
		return *(std.iz**)v;
	}

	internal static unsafe std.hd* ResolveArgument(boost._bi.vo* a, boost.fh* v)
	{
		return *(std.hd**)v;
	}

	/// <summary>
	/// fst is called only for a non-null _Ptr. Its result lands in a local that is never read, and
	/// the allocator a is not used.
	/// </summary>
	internal static unsafe void ConstructElement(std.ry* a, boost.io.detail.ql* _Ptr, boost.io.detail.ql* b)
	{
		boost.io.detail.ql* ptr = (_Ptr != null) ? Module1.fst(_Ptr, b) : null;
	}

	/// <summary>
	/// Works in bytes: last minus first becomes the memmove length, and the result points just past
	/// the copied data. For example, 3 uints give 12 bytes and return _Dest + 3; an empty range
	/// copies 0 bytes and returns _Dest. memmove tolerates overlapping ranges.
	/// </summary>
	internal static unsafe uint* CopyRange(uint* _First, uint* _Last, uint* _Dest)
	{
		sbyte* first = (sbyte*)_First;
		sbyte* last = (sbyte*)_Last;
		sbyte* destination = (sbyte*)_Dest;
		uint byteCount = (uint)(last - first);
		Module1.memmove(destination, first, byteCount);
		return(uint*)(destination + byteCount);
	}

	/// <summary>
	/// Same copy as the three-argument overload; the allocator and tag arguments are not read.
	/// </summary>
	internal static unsafe uint* CopyRange(uint* _First, uint* _Last, uint* _Dest, std.se* obj1, std._Really_trivial_ptr_iterator_tag obj2, std.ek obj3)
	{
		sbyte* first = (sbyte*)_First;
		sbyte* last = (sbyte*)_Last;
		sbyte* destination = (sbyte*)_Dest;
		uint byteCount = (uint)(last - first);
		Module1.memmove(destination, first, byteCount);
		return(uint*)(destination + byteCount);
	}

	/// <summary>
	/// Identity: returns the pointer unchanged. The other Forward overloads and Move do the same
	/// for their own types.
	/// </summary>
	internal static unsafe g.aq* Forward(g.aq* _Arg)
	{
		return _Arg;
	}

	internal static unsafe g.ba* Forward(g.ba* _Arg)
	{
		return _Arg;
	}

	internal static unsafe g.gb* Forward(g.gb* _Arg)
	{
		return _Arg;
	}

	internal static unsafe g.u* Forward(g.u* _Arg)
	{
		return _Arg;
	}

	internal static unsafe g.at* Forward(g.at* _Arg)
	{
		return _Arg;
	}

	internal static unsafe g.bu* Forward(g.bu* _Arg)
	{
		return _Arg;
	}

	internal static unsafe au.dliv1.signature** Forward(au.dliv1.signature** _Arg)
	{
		return _Arg;
	}

	internal static unsafe au.dataSizeAndStatus** Forward(au.dataSizeAndStatus** _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.nt* Forward(std.nt* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Both 4-byte fields are zeroed before cze runs, so cze receives a zeroed object; its result
	/// then overwrites the first field. The allocator argument is not read.
	/// </summary>
	internal static unsafe std.li* ConstructList(std.li* a, std.nt* allocator)
	{
		*(int*)a = 0;
		((int*)a)[1] = 0;
		// The std.li object is handed to cze retyped as std.lx, so its leading fields are treated
		// with the std.lx layout.
		std.mv* o = Module1.cze((std.lx*)a, null, null);
		*(std.mv**)a = o;
		return a;
	}

	internal static unsafe std.ja* Forward(std.ja* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Exchanges the two stored pointers through a temporary; if both arguments are the same
	/// address, the value is unchanged.
	/// </summary>
	internal static unsafe void Swap(std.mv** _Left, std.mv** _Right)
	{
		std.mv* value = *_Left;
		*_Left = *_Right;
		*_Right = value;
	}

	/// <summary>
	/// Empty body: nothing is released. Every Destroy overload in this class is empty in the same
	/// way.
	/// </summary>
	internal static unsafe void Destroy(boost.wn* instance)
	{
	}

	internal static unsafe void Destroy(boost.wo* instance)
	{
	}

	internal static unsafe void Destroy(boost.wp* instance)
	{
	}

	/// <summary>
	/// Stores the caller's pointer-to-pointer in the list's first field and returns the list for
	/// chaining; no other field is written.
	/// </summary>
	internal static unsafe boost._bi.wq* InitBindList(boost._bi.wq* list, au.dliv1.channel** argument)
	{
		*(au.dliv1.channel***)list = argument;
		return list;
	}

	internal static unsafe void Destroy(boost.wr* instance)
	{
	}

	internal static unsafe boost._bi.ws* InitBindList(boost._bi.ws* list, au.sampleRate** argument)
	{
		*(au.sampleRate***)list = argument;
		return list;
	}

	internal static unsafe au.dliv1.channel** UnwrapPointer(boost.wc* a)
	{
		return(au.dliv1.channel**)a;
	}

	internal static unsafe au.sampleRate** UnwrapPointer(boost.wb* a)
	{
		return(au.sampleRate**)a;
	}

	/// <summary>
	/// Loads the pointer held at offset 0 of a, whereas UnwrapPointer only retypes the address.
	/// </summary>
	internal static unsafe ControlServer.serializationEngineConfigBuilder.ix* UnwrapReference(boost.fv* a)
	{
		return *(ControlServer.serializationEngineConfigBuilder.ix**)a;
	}

	internal static unsafe std.hd* UnwrapReference(boost.fh* a)
	{
		return *(std.hd**)a;
	}

	internal static unsafe std.iz* UnwrapReference(boost.fi* a)
	{
		return *(std.iz**)a;
	}

	/// <summary>
	/// The second int counts down from 31 to 0, and the first int moves in 4-byte steps. At 0 the
	/// count wraps to 31 and the first int drops by 4. Example: {p, 5} becomes {p, 4}, and {p, 0}
	/// becomes {p - 4, 31}. Returns a after the change.
	/// </summary>
	internal static unsafe std.fy* PreDecrement(std.fy* a)
	{
		if (((int*)a)[1] != 0)
		{
			((int*)a)[1] = ((int*)a)[1] - 1;
		}
		else
		{
			((int*)a)[1] = 31;
			*(int*)a = *(int*)a - 4;
		}
		return a;
	}

	/// <summary>
	/// Forwards to elu with 0 and uint.MaxValue as its last two arguments, so callers supply only
	/// the offset and the source string.
	/// </summary>
	internal static unsafe std.hd* StringInsert(std.hd* a, uint _Off, std.hd* _Right)
	{
		return Module1.elu(a, _Off, _Right, 0u, uint.MaxValue);
	}

	/// <summary>
	/// Retypes a as its wrapper type at the same address; nothing is read or copied.
	/// </summary>
	internal static unsafe boost.wp.wrapper* GetWrapper(boost.wp* a)
	{
		return(boost.wp.wrapper*)a;
	}

	internal static unsafe boost.wr.wrapper* GetWrapper(boost.wr* a)
	{
		return(boost.wr.wrapper*)a;
	}

	internal static unsafe au.dliv1.channel** UnwrapPointer(boost.wf* a)
	{
		return(au.dliv1.channel**)a;
	}

	internal static unsafe au.sampleRate** UnwrapPointer(boost.wh* a)
	{
		return(au.sampleRate**)a;
	}

	/// <summary>
	/// Same wrap rule as the std.fy overload: a count of 0 becomes 31 and the first int falls by 4.
	/// </summary>
	internal static unsafe std.fx* PreDecrement(std.fx* a)
	{
		if (((int*)a)[1] != 0)
		{
			((int*)a)[1] = ((int*)a)[1] - 1;
		}
		else
		{
			((int*)a)[1] = 31;
			*(int*)a = *(int*)a - 4;
		}
		return a;
	}

	internal static unsafe boost.wp.wrapper* ClearWrapper(boost.wp.wrapper* a)
	{
		*(int*)a = 0;
		return a;
	}

	internal static unsafe boost.wr.wrapper* ClearWrapper(boost.wr.wrapper* a)
	{
		*(int*)a = 0;
		return a;
	}

	/// <summary>
	/// Same step as PreDecrement without a return value; the early return keeps the wrap branch
	/// from running after a plain decrement.
	/// </summary>
	internal static unsafe void Decrement(std.fx* a)
	{
		if (((int*)a)[1] != 0)
		{
			((int*)a)[1] = ((int*)a)[1] - 1;
			return;
		}
		((int*)a)[1] = 31;
		*(int*)a = *(int*)a - 4;
	}

	/// <summary>
	/// Same temporary-based exchange as Swap.
	/// </summary>
	internal static unsafe void SwapPointers(std.mv** _Left, std.mv** _Right)
	{
		std.mv* value = *_Left;
		*_Left = *_Right;
		*_Right = value;
	}

	internal static unsafe std.hd* ResolveArgument(boost._bi.wi* a, boost._bi.im* v)
	{
		return(std.hd*)v;
	}

	internal static unsafe au.numChannels** GetPointer(boost.wn* x)
	{
		return(au.numChannels**)x;
	}

	internal static unsafe std.hd* ResolveArgument(boost._bi.wg* a, boost._bi.im* v)
	{
		return(std.hd*)v;
	}

	internal static unsafe au.dliv1.date** GetPointer(boost.wo* x)
	{
		return(au.dliv1.date**)x;
	}

	internal static unsafe boost.io.detail.ql* Forward(boost.io.detail.ql* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same guarded fst call as ConstructElement: a null _Ptr skips the call, and _Al is ignored.
	/// </summary>
	internal static unsafe void ConstructWithAllocator(std.sc* _Al, boost.io.detail.ql* _Ptr, boost.io.detail.ql* b)
	{
		boost.io.detail.ql* ptr = (_Ptr != null) ? Module1.fst(_Ptr, b) : null;
	}

	internal static unsafe std.nt* Move(std.nt* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same setup as the std.li overload, but a is passed to cze without retyping.
	/// </summary>
	internal static unsafe std.lx* ConstructList(std.lx* a, std.nt* allocator)
	{
		*(int*)a = 0;
		((int*)a)[1] = 0;
		std.mv* o = Module1.cze(a, null, null);
		*(std.mv**)a = o;
		return a;
	}

	internal static unsafe au.dliv1.filename** Forward(au.dliv1.filename** _Arg)
	{
		return _Arg;
	}

	internal static unsafe au.sampleEncoding** Forward(au.sampleEncoding** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void Destroy(boost.ww* instance)
	{
	}

	internal static unsafe void Destroy(boost.wx* instance)
	{
	}

	internal static unsafe boost._bi.wy* InitBindList(boost._bi.wy* list, au.dliv1.date** argument)
	{
		*(au.dliv1.date***)list = argument;
		return list;
	}

	internal static unsafe boost._bi.wz* InitBindList(boost._bi.wz* list, au.numChannels** argument)
	{
		*(au.numChannels***)list = argument;
		return list;
	}

	internal static unsafe au.dliv1.date** UnwrapPointer(boost.wo* a)
	{
		return(au.dliv1.date**)a;
	}

	internal static unsafe au.numChannels** UnwrapPointer(boost.wn* a)
	{
		return(au.numChannels**)a;
	}

	internal static unsafe boost.wx.wrapper* GetWrapper(boost.wx* a)
	{
		return(boost.wx.wrapper*)a;
	}

	internal static unsafe au.dliv1.date** UnwrapPointer(boost.wp* a)
	{
		return(au.dliv1.date**)a;
	}

	internal static unsafe au.numChannels** UnwrapPointer(boost.wr* a)
	{
		return(au.numChannels**)a;
	}

	internal static unsafe boost.wx.wrapper* ClearWrapper(boost.wx.wrapper* a)
	{
		*(int*)a = 0;
		return a;
	}

	internal static unsafe std.mv** Forward(std.mv** _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.hd* ResolveArgument(boost._bi.ws* a, boost._bi.im* v)
	{
		return(std.hd*)v;
	}

	internal static unsafe std.hd* ResolveArgument(boost._bi.wq* a, boost._bi.im* v)
	{
		return(std.hd*)v;
	}

	internal static unsafe au.dliv1.time** GetPointer(boost.ww* x)
	{
		return(au.dliv1.time**)x;
	}

	internal static unsafe void ConstructElement(std.sc* a, boost.io.detail.ql* _Ptr, boost.io.detail.ql* b)
	{
		boost.io.detail.ql* ptr = (_Ptr != null) ? Module1.fst(_Ptr, b) : null;
	}

	/// <summary>
	/// Zeroes the first two 4-byte fields. Unlike ConstructList, it makes no cze call, and the tag
	/// and allocator are not read.
	/// </summary>
	internal static unsafe std.ns* ConstructPair(std.ns* a, std._One_then_variadic_args_t tag, std.nt* allocator)
	{
		*(int*)a = 0;
		((int*)a)[1] = 0;
		return a;
	}

	internal static unsafe au.dliv1.channel** Forward(au.dliv1.channel** _Arg)
	{
		return _Arg;
	}

	internal static unsafe au.sampleRate** Forward(au.sampleRate** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void Destroy(boost.xd* instance)
	{
	}

	/// <summary>
	/// Copies fixed offsets field by field: 8 bytes at 0 and at 8, one byte at 16, and ints at 20,
	/// 24 and 28. Bytes 17 to 19 are not copied. The optional at offset 32 is then copied by flag
	/// rather than by raw bytes.
	/// </summary>
	internal static unsafe boost.io.detail.ts* CopyStreamState(boost.io.detail.ts* a, boost.io.detail.ts* source)
	{
		*(long*)a = *(long*)source;
		*(long*)((byte*)a + 8) = *(long*)((byte*)source + 8);
		*((sbyte*)a + 16) = *((sbyte*)source + 16);
		*(int*)((byte*)a + 20) = *(int*)((byte*)source + 20);
		*(int*)((byte*)a + 24) = *(int*)((byte*)source + 24);
		*(int*)((byte*)a + 28) = *(int*)((byte*)source + 28);
		boost.rr* ptr = (boost.rr*)((byte*)a + 32);
		boost.rr* ptr2 = (boost.rr*)((byte*)source + 32);
		*(sbyte*)ptr = 0;
		// The destination flag is cleared before the source flag is read, so an empty source
		// leaves the destination marked empty. fsr runs only for a nonzero source flag and
		// receives the source locale 4 bytes past that flag.
		byte initialized = *(byte*)ptr2;
		if (initialized != 0)
		{
			Module1.fsr((boost.optional_detail.ru*)ptr, (std.locale*)((byte*)ptr2 + 4));
		}
		return a;
	}

	/// <summary>
	/// Same flag-then-locale copy as the optional step in CopyStreamState: flag byte at 0, locale
	/// at 4.
	/// </summary>
	internal static unsafe boost.rr* CopyOptional(boost.rr* a, boost.rr* rhs)
	{
		*(sbyte*)a = 0;
		byte initialized = *(byte*)rhs;
		if (initialized != 0)
		{
			Module1.fsr((boost.optional_detail.ru*)a, (std.locale*)((byte*)rhs + 4));
		}
		return a;
	}

	internal static unsafe void Destroy(boost.xe* instance)
	{
	}

	internal static unsafe boost._bi.xf* InitBindList(boost._bi.xf* list, au.dliv1.time** argument)
	{
		*(au.dliv1.time***)list = argument;
		return list;
	}

	/// <summary>
	/// Returns the address 16 bytes into a; the first 16 bytes are skipped and nothing is read.
	/// </summary>
	internal static unsafe void* GetStorage(boost.detail.xg* a)
	{
		return(void*)((byte*)a + 16);
	}

	internal static unsafe void Destroy(boost.detail.xg* instance)
	{
	}

	internal static unsafe au.dliv1.time** UnwrapPointer(boost.ww* a)
	{
		return(au.dliv1.time**)a;
	}

	/// <summary>
	/// Returns a without reading _Right, so no state is copied.
	/// </summary>
	internal static unsafe std.nt* Assign(std.nt* a, std.nt* _Right)
	{
		return a;
	}

	/// <summary>
	/// Same as the boost.rr overload, except that a is passed to fsr directly without retyping.
	/// </summary>
	internal static unsafe boost.optional_detail.ru* CopyOptional(boost.optional_detail.ru* a, boost.optional_detail.ru* rhs)
	{
		*(sbyte*)a = 0;
		byte initialized = *(byte*)rhs;
		if (initialized != 0)
		{
			Module1.fsr(a, (std.locale*)((byte*)rhs + 4));
		}
		return a;
	}

	internal static unsafe boost.xe.wrapper* GetWrapper(boost.xe* a)
	{
		return(boost.xe.wrapper*)a;
	}

	internal static unsafe au.dliv1.time** UnwrapPointer(boost.wx* a)
	{
		return(au.dliv1.time**)a;
	}

	/// <summary>
	/// Like the std.nt Assign, returns a and copies nothing from other.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.of* Assign(std.of* a, std.of* other)
	{
		return a;
	}

	internal static unsafe boost.xe.wrapper* ClearWrapper(boost.xe.wrapper* a)
	{
		*(int*)a = 0;
		return a;
	}

	/// <summary>
	/// Returns arg unchanged; the operation object a is not read.
	/// </summary>
	internal static unsafe boost.io.je** Apply(boost.io.gg.No_Op* a, boost.io.je** arg)
	{
		return arg;
	}

	/// <summary>
	/// Returns a without storing pointer; a's contents stay as they were.
	/// </summary>
	internal static unsafe boost.detail.sp_any_pointer* ConstructAnyPointer(boost.detail.sp_any_pointer* a, boost.we* pointer)
	{
		return a;
	}

	internal static unsafe boost.detail.sp_any_pointer* ConstructAnyPointer(boost.detail.sp_any_pointer* a, boost.io.je* pointer)
	{
		return a;
	}

	internal static unsafe std.hd* ResolveArgument(boost._bi.wz* a, boost._bi.im* v)
	{
		return(std.hd*)v;
	}

	internal static unsafe std.hd* ResolveArgument(boost._bi.wy* a, boost._bi.im* v)
	{
		return(std.hd*)v;
	}

	internal static unsafe au.dliv1.timezone** GetPointer(boost.xd* x)
	{
		return(au.dliv1.timezone**)x;
	}

	internal static unsafe boost.io.gg.No_Op* Forward(boost.io.gg.No_Op* o)
	{
		return o;
	}

	/// <summary>
	/// Always returns null, whatever op is.
	/// </summary>
	internal static unsafe boost.io.gg.No_Op* NullOperation(boost.io.gg.No_Op* op)
	{
		return null;
	}

	internal static unsafe au.dliv1.date** Forward(au.dliv1.date** _Arg)
	{
		return _Arg;
	}

	internal static unsafe au.numChannels** Forward(au.numChannels** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void Destroy(boost.xk* instance)
	{
	}

	internal static unsafe void Destroy(boost.xl* instance)
	{
	}

	/// <summary>
	/// Stores the timezone pointer-to-pointer at offset 0 of list; the rest of list is not written.
	/// </summary>
	internal static unsafe boost._bi.xm* InitBindList(boost._bi.xm* list, au.dliv1.timezone** argument)
	{
		*(au.dliv1.timezone***)list = argument;
		return list;
	}

	/// <summary>
	/// Retypes a's address without a load, so the result aliases a itself.
	/// </summary>
	internal static unsafe au.dliv1.timezone** UnwrapPointer(boost.xd* a)
	{
		return(au.dliv1.timezone**)a;
	}

	internal static unsafe boost.xl.wrapper* GetWrapper(boost.xl* a)
	{
		return(boost.xl.wrapper*)a;
	}

	internal static unsafe au.dliv1.timezone** UnwrapPointer(boost.xe* a)
	{
		return(au.dliv1.timezone**)a;
	}

	internal static unsafe boost.xl.wrapper* ClearWrapper(boost.xl.wrapper* a)
	{
		*(int*)a = 0;
		return a;
	}

	internal static unsafe std.hd* ResolveArgument(boost._bi.xf* a, boost._bi.im* v)
	{
		return(std.hd*)v;
	}

	internal static unsafe au.dliv1.hostname** GetPointer(boost.xk* x)
	{
		return(au.dliv1.hostname**)x;
	}

	internal static unsafe au.dliv1.time** Forward(au.dliv1.time** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void Destroy(boost.xq* instance)
	{
	}

	internal static unsafe void Destroy(boost.xr* instance)
	{
	}

	/// <summary>
	/// Puts the hostname pointer-to-pointer in the list's first field and returns the list.
	/// </summary>
	internal static unsafe boost._bi.xs* InitBindList(boost._bi.xs* list, au.dliv1.hostname** argument)
	{
		*(au.dliv1.hostname***)list = argument;
		return list;
	}

	internal static unsafe au.dliv1.hostname** UnwrapPointer(boost.xk* a)
	{
		return(au.dliv1.hostname**)a;
	}

	internal static unsafe boost.xr.wrapper* GetWrapper(boost.xr* a)
	{
		return(boost.xr.wrapper*)a;
	}

	internal static unsafe au.dliv1.hostname** UnwrapPointer(boost.xl* a)
	{
		return(au.dliv1.hostname**)a;
	}

	internal static unsafe boost.xr.wrapper* ClearWrapper(boost.xr.wrapper* a)
	{
		*(int*)a = 0;
		return a;
	}

	internal static unsafe std.hd* ResolveArgument(boost._bi.xm* a, boost._bi.im* v)
	{
		return(std.hd*)v;
	}

	internal static unsafe au.dliv1.hostDescription** GetPointer(boost.xq* x)
	{
		return(au.dliv1.hostDescription**)x;
	}

	internal static unsafe au.dliv1.timezone** Forward(au.dliv1.timezone** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void Destroy(boost.xw* instance)
	{
	}

	internal static unsafe void Destroy(boost.xx* instance)
	{
	}

	/// <summary>
	/// Same single-field store for the hostDescription pointer-to-pointer.
	/// </summary>
	internal static unsafe boost._bi.xy* InitBindList(boost._bi.xy* list, au.dliv1.hostDescription** argument)
	{
		*(au.dliv1.hostDescription***)list = argument;
		return list;
	}

	internal static unsafe au.dliv1.hostDescription** UnwrapPointer(boost.xq* a)
	{
		return(au.dliv1.hostDescription**)a;
	}

	internal static unsafe boost.xx.wrapper* GetWrapper(boost.xx* a)
	{
		return(boost.xx.wrapper*)a;
	}

	internal static unsafe au.dliv1.hostDescription** UnwrapPointer(boost.xr* a)
	{
		return(au.dliv1.hostDescription**)a;
	}

	internal static unsafe boost.xx.wrapper* ClearWrapper(boost.xx.wrapper* a)
	{
		*(int*)a = 0;
		return a;
	}

	internal static unsafe std.hd* ResolveArgument(boost._bi.xs* a, boost._bi.im* v)
	{
		return(std.hd*)v;
	}

	internal static unsafe au.dliv1.codec** GetPointer(boost.xw* x)
	{
		return(au.dliv1.codec**)x;
	}

	internal static unsafe au.dliv1.hostname** Forward(au.dliv1.hostname** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void Destroy(boost.yc* instance)
	{
	}

	internal static unsafe void Destroy(boost.yd* instance)
	{
	}

	/// <summary>
	/// Same single-field store for the codec pointer-to-pointer.
	/// </summary>
	internal static unsafe boost._bi.ye* InitBindList(boost._bi.ye* list, au.dliv1.codec** argument)
	{
		*(au.dliv1.codec***)list = argument;
		return list;
	}

	internal static unsafe au.dliv1.codec** UnwrapPointer(boost.xw* a)
	{
		return(au.dliv1.codec**)a;
	}

	internal static unsafe boost.yd.wrapper* GetWrapper(boost.yd* a)
	{
		return(boost.yd.wrapper*)a;
	}

	internal static unsafe au.dliv1.codec** UnwrapPointer(boost.xx* a)
	{
		return(au.dliv1.codec**)a;
	}

	internal static unsafe boost.yd.wrapper* ClearWrapper(boost.yd.wrapper* a)
	{
		*(int*)a = 0;
		return a;
	}

	internal static unsafe std.hd* ResolveArgument(boost._bi.xy* a, boost._bi.im* v)
	{
		return(std.hd*)v;
	}

	internal static unsafe au.dliv1.alc** GetPointer(boost.yc* x)
	{
		return(au.dliv1.alc**)x;
	}

	internal static unsafe au.dliv1.hostDescription** Forward(au.dliv1.hostDescription** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void Destroy(boost.yi* instance)
	{
	}

	internal static unsafe void Destroy(boost.yj* instance)
	{
	}

	internal static unsafe boost._bi.yk* InitBindList(boost._bi.yk* list, au.dliv1.alc** argument)
	{
		*(au.dliv1.alc***)list = argument;
		return list;
	}

	internal static unsafe au.dliv1.alc** UnwrapPointer(boost.yc* a)
	{
		return(au.dliv1.alc**)a;
	}

	internal static unsafe boost.yj.wrapper* GetWrapper(boost.yj* a)
	{
		return(boost.yj.wrapper*)a;
	}

	internal static unsafe au.dliv1.alc** UnwrapPointer(boost.yd* a)
	{
		return(au.dliv1.alc**)a;
	}

	internal static unsafe boost.yj.wrapper* ClearWrapper(boost.yj.wrapper* a)
	{
		*(int*)a = 0;
		return a;
	}

	internal static unsafe std.hd* ResolveArgument(boost._bi.ye* a, boost._bi.im* v)
	{
		return(std.hd*)v;
	}

	internal static unsafe au.dliv1.esf** GetPointer(boost.yi* x)
	{
		return(au.dliv1.esf**)x;
	}

	internal static unsafe au.dliv1.codec** Forward(au.dliv1.codec** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void Destroy(boost.yo* instance)
	{
	}

	internal static unsafe void Destroy(boost.yp* instance)
	{
	}

	/// <summary>
	/// Same single-field store for the esf pointer-to-pointer.
	/// </summary>
	internal static unsafe boost._bi.yq* InitBindList(boost._bi.yq* list, au.dliv1.esf** argument)
	{
		*(au.dliv1.esf***)list = argument;
		return list;
	}

	internal static unsafe au.dliv1.esf** UnwrapPointer(boost.yi* a)
	{
		return(au.dliv1.esf**)a;
	}

	internal static unsafe boost.yp.wrapper* GetWrapper(boost.yp* a)
	{
		return(boost.yp.wrapper*)a;
	}

	internal static unsafe au.dliv1.esf** UnwrapPointer(boost.yj* a)
	{
		return(au.dliv1.esf**)a;
	}

	internal static unsafe boost.yp.wrapper* ClearWrapper(boost.yp.wrapper* a)
	{
		*(int*)a = 0;
		return a;
	}

	internal static unsafe std.hd* ResolveArgument(boost._bi.yk* a, boost._bi.im* v)
	{
		return(std.hd*)v;
	}

	internal static unsafe au.dliv1.resolution** GetPointer(boost.yo* x)
	{
		return(au.dliv1.resolution**)x;
	}

	internal static unsafe au.dliv1.alc** Forward(au.dliv1.alc** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void Destroy(boost.yu* instance)
	{
	}

	internal static unsafe void Destroy(boost.yv* instance)
	{
	}

	internal static unsafe boost._bi.yw* InitBindList(boost._bi.yw* list, au.dliv1.resolution** argument)
	{
		*(au.dliv1.resolution***)list = argument;
		return list;
	}

	internal static unsafe au.dliv1.resolution** UnwrapPointer(boost.yo* a)
	{
		return(au.dliv1.resolution**)a;
	}

	internal static unsafe boost.yv.wrapper* GetWrapper(boost.yv* a)
	{
		return(boost.yv.wrapper*)a;
	}

	internal static unsafe au.dliv1.resolution** UnwrapPointer(boost.yp* a)
	{
		return(au.dliv1.resolution**)a;
	}

	internal static unsafe boost.yv.wrapper* ClearWrapper(boost.yv.wrapper* a)
	{
		*(int*)a = 0;
		return a;
	}

	internal static unsafe std.hd* ResolveArgument(boost._bi.yq* a, boost._bi.im* v)
	{
		return(std.hd*)v;
	}

	internal static unsafe au.dliv1.framing** GetPointer(boost.yu* x)
	{
		return(au.dliv1.framing**)x;
	}

	internal static unsafe au.dliv1.esf** Forward(au.dliv1.esf** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void Destroy(boost.za* instance)
	{
	}

	internal static unsafe void Destroy(boost.zb* instance)
	{
	}

	/// <summary>
	/// Same single-field store for the framing pointer-to-pointer.
	/// </summary>
	internal static unsafe boost._bi.zc* InitBindList(boost._bi.zc* list, au.dliv1.framing** argument)
	{
		*(au.dliv1.framing***)list = argument;
		return list;
	}

	internal static unsafe au.dliv1.framing** UnwrapPointer(boost.yu* a)
	{
		return(au.dliv1.framing**)a;
	}

	internal static unsafe boost.zb.wrapper* GetWrapper(boost.zb* a)
	{
		return(boost.zb.wrapper*)a;
	}

	internal static unsafe au.dliv1.framing** UnwrapPointer(boost.yv* a)
	{
		return(au.dliv1.framing**)a;
	}

	internal static unsafe boost.zb.wrapper* ClearWrapper(boost.zb.wrapper* a)
	{
		*(int*)a = 0;
		return a;
	}

	internal static unsafe std.hd* ResolveArgument(boost._bi.yw* a, boost._bi.im* v)
	{
		return(std.hd*)v;
	}

	internal static unsafe au.dliv1.switchType** GetPointer(boost.za* x)
	{
		return(au.dliv1.switchType**)x;
	}

	internal static unsafe au.dliv1.resolution** Forward(au.dliv1.resolution** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void Destroy(boost.zg* instance)
	{
	}

	internal static unsafe void Destroy(boost.zh* instance)
	{
	}

	/// <summary>
	/// Same single-field store for the switchType pointer-to-pointer.
	/// </summary>
	internal static unsafe boost._bi.zi* InitBindList(boost._bi.zi* list, au.dliv1.switchType** argument)
	{
		*(au.dliv1.switchType***)list = argument;
		return list;
	}

	/// <summary>
	/// The result is za's own address, not a value loaded from it.
	/// </summary>
	internal static unsafe au.dliv1.switchType** UnwrapPointer(boost.za* a)
	{
		return(au.dliv1.switchType**)a;
	}

	internal static unsafe boost.zh.wrapper* GetWrapper(boost.zh* a)
	{
		return(boost.zh.wrapper*)a;
	}

	internal static unsafe au.dliv1.switchType** UnwrapPointer(boost.zb* a)
	{
		return(au.dliv1.switchType**)a;
	}

	/// <summary>
	/// Only the first 4 bytes are zeroed, as in every ClearWrapper overload.
	/// </summary>
	internal static unsafe boost.zh.wrapper* ClearWrapper(boost.zh.wrapper* a)
	{
		*(int*)a = 0;
		return a;
	}

	/// <summary>
	/// Like the other boost._bi.im overloads, returns v retyped as the string and ignores a.
	/// </summary>
	internal static unsafe std.hd* ResolveArgument(boost._bi.zc* a, boost._bi.im* v)
	{
		return(std.hd*)v;
	}
}
