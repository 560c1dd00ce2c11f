/*
 * Tests three shared helpers: Parameter_Info validation, the two callback schedulers and the
 * ObjectToFromFileSerializer base class. Each test builds its own objects and shares no state with
 * the others.
 */
using System;
using System.IO;
using System.Threading;
using ConfigPluginTypes;
using CSharpUtils;
using Xunit;

public class CommonRulesTests
{
	[Fact]
	public void ValidateClampsIntsPassesNonNumbersAndRefusesLettersInLists()
	{
		Parameter_Info p = new Parameter_Info();
		p.pubParameterType = "int";
		p.pubParameterMinimum = "0";
		p.pubParameterMaximum = "100";
		// For type "int" the value is clamped into [minimum, maximum], so 250 gives "100" and -5
		// gives "0". Text that is not a number comes back unchanged.
		Assert.Equal("100", p.pubValidate("250"));
		Assert.Equal("0", p.pubValidate("-5"));
		Assert.Equal("abc", p.pubValidate("abc"));

		p.pubParameterType = "list_string";
		p.pubParameterValue = "1,2";
		// For list_string, "3,4" is taken as given, while "3,x" is refused and the current value
		// "1,2" is returned instead.
		Assert.Equal("3,4", p.pubValidate("3,4"));
		Assert.Equal("1,2", p.pubValidate("3,x"));
	}

	private delegate void Notify(int value);

	/// <summary>
	/// Runs once with the scheduler that createDefault returns (true) and once with the immediate
	/// one (false).
	/// </summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void SchedulerDropsOnlyTheSubscriberWhoseCallThrows(bool deadline)
	{
		ICallbackScheduler scheduler = deadline ? CallbackSchedulerFactory.createDefault() : new CallbackImmediateScheduler();
		int heard = 0;
		Notify subscribers = null;
		// Three subscribers, and the middle one throws. Each of the other two adds 1, so heard
		// should end at 2.
		subscribers += v => Interlocked.Add(ref heard, v);
		subscribers += v => { throw new InvalidOperationException(); };
		subscribers += v => Interlocked.Add(ref heard, v);
		scheduler.start();
		try
		{
			// The third argument is called with a delegate whose call failed. Here it unsubscribes
			// that delegate, and the asserts expect only the throwing one to go.
			scheduler.schedule(subscribers.GetInvocationList(), d => ((Notify)d)(1), d => subscribers -= (Notify)d);
			// Polls up to 100 times at 20 ms, about two seconds, because the default scheduler may
			// call back later. The loop stops as soon as two subscribers are left.
			for (int i = 0; i < 100 && subscribers.GetInvocationList().Length > 2; i++)
				Thread.Sleep(20);
		}
		finally
		{
			scheduler.stop();
		}
		Assert.Equal(2, subscribers.GetInvocationList().Length);
		Assert.Equal(2, heard);
	}

	/// <summary>
	/// Minimal serializable type whose Read and Write pass this type to the base class's protected
	/// helpers.
	/// </summary>
	public class Settings : ObjectToFromFileSerializer
	{
		public int Value;
		public static object Read(string file) { return prtReadSettings(file, typeof(Settings)); }
		public void Write(string file) { prtWriteSettings(file, typeof(Settings)); }
	}

	[Fact]
	public void SerializerReadsBackAndTakesMissingOrBrokenFilesAsNull()
	{
		string file = Path.GetTempFileName();
		try
		{
			new Settings { Value = 7 }.Write(file);
			Assert.Equal(7, ((Settings)Settings.Read(file)).Value);
			// A truncated XML file and then a deleted one must both read back as null, not throw.
			File.WriteAllText(file, "<Settings><Value>x");
			Assert.Null(Settings.Read(file));
			File.Delete(file);
			Assert.Null(Settings.Read(file));
		}
		finally
		{
			File.Delete(file);
		}
	}
}
