using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using WindowsApplication1;
using Xunit;

namespace Tests
{
	public class Form1Tests
	{
		const string Images = "D:/Temp/images";

		static string ShowForm1()
		{
			string temp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(temp);
			Environment.SetEnvironmentVariable("TEMP", temp);
			using (Form1 form = new Form1())
				form.Show();
			return temp;
		}

		[Fact]
		public void OcrsEachGifIntoItsTextFile()
		{
			Directory.CreateDirectory(Images);
			File.Copy("hello.gif", Images + "/hello.gif", true);
			File.Copy("world.gif", Images + "/world.gif", true);
			string temp = ShowForm1();
			Assert.Equal("HELLO", File.ReadAllText(temp + "/txt/hello.txt").Trim());
			Assert.Equal("WORLD", File.ReadAllText(temp + "/txt/world.txt").Trim());
		}

		[Fact]
		public void NameWithoutDotFailsTheLoad()
		{
			Directory.CreateDirectory(Images);
			File.WriteAllText(Images + "/nodot", "");
			Exception thrown = null;
			ThreadExceptionEventHandler handler = (s, e) => thrown = e.Exception;
			Application.ThreadException += handler;
			try
			{
				ShowForm1();
			}
			finally
			{
				Application.ThreadException -= handler;
				File.Delete(Images + "/nodot");
			}
			Assert.Equal("An error occurred running application.", thrown.Message);
		}

		[Fact]
		public void KeepsToolOutputBeyondThePipeBuffer()
		{
			string bin = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(bin);
			File.WriteAllText(bin + "/gocr044", "#!/bin/sh\nseq 20000\n");
			Process.Start("chmod", "+x " + bin + "/gocr044").WaitForExit();
			string path = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
			Directory.CreateDirectory(Images);
			File.Copy("hello.gif", Images + "/hello.gif", true);
			try
			{
				string temp = ShowForm1();
				Assert.EndsWith("\n20000\n", File.ReadAllText(temp + "/txt/hello.txt"));
			}
			finally
			{
				Environment.SetEnvironmentVariable("PATH", path);
			}
		}
	}
}
