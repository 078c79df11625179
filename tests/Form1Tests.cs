/*
 * Tests drive Form1 end to end. Each test copies sample images into the Images folder and shows
 * the form with TEMP pointed at a fresh folder. It then checks the text files under that folder's
 * txt directory, one per image, named by the image's base name.
 */
using System;
using System.Diagnostics;
using System.IO;
using WindowsApplication1;
using Xunit;

namespace Tests
{
	public class Form1Tests
	{
		const string Images = "D:/Temp/images";

		/// <summary>
		/// TEMP is set before Form1 is built so each test reads only its own output. The files are
		/// read right after Show returns, so the form's work is expected to finish within it.
		/// </summary>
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
		public void OcrsEachImageIntoItsTextFile()
		{
			Directory.CreateDirectory(Images);
			File.Copy("hello.gif", Images + "/hello.gif", true);
			File.Copy("world.png", Images + "/world.png", true);
			// A name with no extension must still give nodot.txt.
			File.Copy("hello.gif", Images + "/nodot", true);
			string temp = ShowForm1();
			Assert.Equal("HELLO", File.ReadAllText(temp + "/txt/hello.txt").Trim());
			Assert.Equal("WORLD", File.ReadAllText(temp + "/txt/world.txt").Trim());
			Assert.Equal("HELLO", File.ReadAllText(temp + "/txt/nodot.txt").Trim());
		}

		[Fact]
		public void KeepsToolOutputBeyondThePipeBuffer()
		{
			string bin = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(bin);
			// The script shadows the OCR tool on PATH. Seq 20000 prints 108894 bytes, more than a
			// 64 KB pipe buffer, so the last line only arrives if the output is drained fully.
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
				// PATH is restored so the fake tool can't leak into later tests in the same
				// process.
				Environment.SetEnvironmentVariable("PATH", path);
			}
		}
	}
}
