using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FreeImageAPI;

namespace WindowsApplication1
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;

		public Form1()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Name = "Form1";
			this.Text = "Form1";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void Form1_Load(object sender, System.EventArgs e)
		{
			#region Code
			StreamReader sr= StreamReader.Null;
			string results= "";
			bool exitedOnTime= false;
			StreamWriter sw= StreamWriter.Null;

			try
			{
      string source, tempDir;
			tempDir= System.Environment.GetEnvironmentVariable("TEMP");
			DirectoryInfo di= new DirectoryInfo(tempDir);
      source = tempDir+"\\pbm";
      // CreateSubdirectory does nothing when the folder already exists.
      di.CreateSubdirectory("pbm");
      string output= tempDir+"\\txt";
      di.CreateSubdirectory("txt");
      string directory = @"D:\Temp\images";
      DirectoryInfo d = new DirectoryInfo(directory);
      FileInfo[] Files = d.GetFiles("*.*");
      string input;
      for (int i = 0; i < Files.Length; i ++) 
      {
        FileInfo file = Files[i];
        input = directory +"\\"+file.Name;

        // Cuts at the last dot, so "a.b.gif" becomes "a.b"; a name with no dot stays whole.
        string filnavn =Path.GetFileNameWithoutExtension(file.Name);
        uint dib = FreeImage.Load(FreeImage.GetFileType(input, 0), input, 0);
        FreeImage.Save(FIF.FIF_PBM, 
        dib,
        source+"\\"+filnavn+".pbm", 0);
        // Frees the native bitmap before the next file is loaded.
        FreeImage.Unload(dib);

      }
      DirectoryInfo od1 = new DirectoryInfo(source);
			FileInfo[] Files1= od1.GetFiles("*.*");
			
			Process pr= new Process();
			pr.StartInfo.FileName= "gocr044"; // PROGRAM SOM KALDES		
			// Must be false, or .NET refuses to redirect standard output.
			pr.StartInfo.UseShellExecute= false;
			pr.StartInfo.CreateNoWindow= true;
			pr.StartInfo.RedirectStandardOutput= true;

			foreach (FileInfo file in Files1)
			{
				// Quoting keeps a path with spaces as one argument.
				pr.StartInfo.Arguments= "\"" + file.FullName + "\"";
				pr.Start();
				int seconds= 10;
        // A limit of zero means no time limit: output is read to the end first, then the exit is
        // awaited.
        if (0 == seconds)
        {
          sr= pr.StandardOutput;
          results= sr.ReadToEnd();
          pr.WaitForExit();

				}		
				else
				{
					// Waits at most seconds * 1000 = 10000 ms. Output is read while the tool runs, so
					// a full pipe cannot stall it; on a timeout the tool is killed and the text file
					// gets the note instead.
					System.Threading.Tasks.Task<string> text= pr.StandardOutput.ReadToEndAsync();
					exitedOnTime= pr.WaitForExit(seconds * 1000);
					if (exitedOnTime)
					{
						sr= pr.StandardOutput;
						results= text.Result;
					}
					else				
					{
						pr.Kill();
						results= "Timed out at " + seconds + " seconds waiting for application to exit.";
					}
				}
				string filename =Path.GetFileNameWithoutExtension(file.Name);
				sw= File.CreateText(output+"\\"+filename+".txt");
				sw.Write(results);
				sw.Close();
				sr.Close();							
			}
			}
			catch (Exception ex)
			{
				// The original exception stays reachable as InnerException.
				throw new Exception("An error occurred running application.", ex);
			}
      #endregion

		}
	}
}
