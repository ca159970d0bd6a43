/*
 * Reflection helpers open Form1's private checkboxes and handlers so the tests can drive the form
 * the way its events would. ConfigTests check that checkbox choices go through config.ini and
 * back, and that checkboxes enable, disable and clear each other. IsiloTests check that the timer
 * copies the converted NewsClipping.pdb into an iSilo folder under the registry's Personal path
 * and then closes the form. The tests work on real files under C:\NewsClipping, so they run one at
 * a time.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

// The tests share the program's files in the working folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NewsClipping.Tests
{
	/// <summary>
	/// Reaches Form1's controls and handlers, which the form keeps private.
	/// </summary>
	static class Private
	{
		/// <summary>
		/// Public is included so the same lookup finds members whatever their access.
		/// </summary>
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		public static CheckBox Box(Form1 form, string name)
		{
			return (CheckBox)typeof(Form1).GetField(name, Flags).GetValue(form);
		}

		/// <summary>
		/// GetMethod looks up by name alone, so the handler must not be overloaded, and args must
		/// match its parameters.
		/// </summary>
		public static void Call(object target, string name, params object[] args)
		{
			target.GetType().GetMethod(name, Flags).Invoke(target, args);
		}
	}

	public class ConfigTests
	{
		const string Config = @"C:\NewsClipping\config.ini";
		/// <summary>
		/// The first ten are checked by default and the last three are not.
		/// </summary>
		static readonly string[] Choices = { "checkBox1", "checkBox2", "chSub1", "chSub2", "chSub3", "chSub4",
			"chSub5", "chSub6", "chSub7", "chiSiloX", "chiSiloXC", "chiSiloNot", "chiSiloXCopy" };

		[Fact]
		public void ChoicesSurviveARestart()
		{
			// Removing the config file makes the new form start from its designer defaults.
			File.Delete(Config);
			using (Form1 form = new Form1())
			{
				// With no config file the designer's defaults stay; then every choice is flipped.
				for (int n = 0; n < Choices.Length; n++)
					Assert.Equal(n < 10, Private.Box(form, Choices[n]).Checked);
				for (int n = 0; n < Choices.Length; n++)
					Private.Box(form, Choices[n]).Checked = n >= 10;
				Private.Call(form, "write_config");
			}
			// A second form reads the file written by write_config, so every flipped choice must
			// come back.
			using (Form1 form = new Form1())
			{
				for (int n = 0; n < Choices.Length; n++)
					Assert.Equal(n >= 10, Private.Box(form, Choices[n]).Checked);
			}
		}

		[Fact]
		public void CheckboxesKeepTheirRules()
		{
			File.Delete(Config);
			using (Form1 form = new Form1())
			{
				// Unchecking checkBox1 disables chSub1 through chSub7, which are indices 2 to 8.
				Private.Box(form, "checkBox1").Checked = false;
				for (int n = 2; n < 9; n++)
					Assert.False(Private.Box(form, Choices[n]).Enabled);
				Private.Box(form, "checkBox1").Checked = true;
				for (int n = 2; n < 9; n++)
					Assert.True(Private.Box(form, Choices[n]).Enabled);

				// chiSiloX and chiSiloXC clear each other, whichever is checked last.
				Private.Box(form, "chiSiloXC").Checked = true;
				Assert.False(Private.Box(form, "chiSiloX").Checked);
				Private.Box(form, "chiSiloX").Checked = true;
				Assert.False(Private.Box(form, "chiSiloXC").Checked);

				Private.Box(form, "chiSiloNot").Checked = true;
				// With chiSiloNot checked, only it stays enabled among the four iSilo boxes.
				for (int n = 9; n < 13; n++)
					Assert.Equal(n == 11, Private.Box(form, Choices[n]).Enabled);
			}
		}
	}

	public class IsiloTests
	{
		[Fact]
		public void TickCopiesTheConvertedFileThenCloses()
		{
			string pdb = @"C:\NewsClipping\NewsClipping.pdb";
			string shellFolders = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders";
			// Personal is pointed at C:\TestDocuments so the copy lands where the test can read
			// it, and the old value is kept for restoring.
			RegistryKey key = Registry.CurrentUser.CreateSubKey(shellFolders);
			object saved = key.GetValue("Personal");
			key.SetValue("Personal", @"C:\TestDocuments");
			try
			{
				File.Delete(pdb);
				using (Form1 form = new Form1())
				{
					// With no pdb yet, a tick leaves the form open.
					Private.Call(form, "timer1_Tick", form, EventArgs.Empty);
					Assert.False(form.IsDisposed);

					Directory.CreateDirectory(@"C:\NewsClipping");
					File.WriteAllText(pdb, "converted");
					Private.Call(form, "timer1_Tick", form, EventArgs.Empty);
					Assert.True(form.IsDisposed);
				}
				Assert.Equal("converted", File.ReadAllText(@"C:\TestDocuments\iSilo\NewsClipping.pdb"));
			}
			finally
			{
				// Mono drops every open key of a path when the program closes its own.
				key = Registry.CurrentUser.CreateSubKey(shellFolders);
				// If the value was missing before the test, the test's own value is deleted
				// instead of restored.
				if (saved == null)
					key.DeleteValue("Personal");
				else
					key.SetValue("Personal", saved);
			}
		}
	}
}
