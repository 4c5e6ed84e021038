using System;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Net.Http;
using System.Windows.Forms;
using System.Threading.Tasks;
using ImageMagick;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Autodesk.AutoCAD.Geometry;
using System.Collections.Generic;

namespace DalnoLio.Map3D
{
    class DownloadMultiImagery : Form
    {
        readonly HttpClient Client;
        readonly CancellationTokenSource CancelSrc;

        List<string> Urls { get; set; }
        string ImagePath { get; set; }
        internal Dictionary<string, object> Response { get; set; }
        int Xdim { get; set; }
        int Ydim { get; set; }
        double Xorig { get; set; }
        double Yorig { get; set; }
        int ImgSize { get; set; }
        double ImgScale { get; set; }
        string FileName { get; set; }
        string Copyright { get; set; }
        string ImgDesc { get; set; }

        // construct new instance of form for displaying and downloads
        internal DownloadMultiImagery(List<string> urls, string imageProcessPath, double xdim, double ydim, int tileSize, double res, Point2d orig, string fileName, string copyright, string description)
        {
            // save values
            Urls = urls;
            ImagePath = imageProcessPath;
            ImgSize = tileSize;
            Xdim = Convert.ToInt32(xdim / res);
            Ydim = Convert.ToInt32(ydim / res);
            Xorig = orig.X;
            Yorig = orig.Y;
            ImgScale = 1.0 / res;
            FileName = fileName;
            Copyright = copyright;
            ImgDesc = description;

            // http objects for downloads
            Client = new HttpClient();
            Client.Timeout = TimeSpan.FromMinutes(30);
            CancelSrc = new CancellationTokenSource();

            // delete temp folder contents
            ClearTempDir();

            // then initialize form
            InitializeComponent();
        }

        // delete image download folder
        internal void ClearTempDir()
        {
            if (Directory.Exists(ImagePath))
            {
                // a directory can only be deleted if empty
                DirectoryInfo info = new DirectoryInfo(ImagePath);
                foreach (FileInfo file in info.GetFiles()) file.Delete();
                foreach (DirectoryInfo dir in info.GetDirectories()) dir.Delete(true);
            }
            else
            {
                Directory.CreateDirectory(ImagePath);
            }
        }

        private async void FormShown(object sender, EventArgs e)
        {
            pBar1.Maximum = Urls.Count * 2; // imagery compression = 2
            await StartDownloads();
        }

        // iterate list and start downloads
        private async Task StartDownloads()
        {
            // store response info
            List<Task> downloadTasksData = new List<Task>();

            // iterate imagery request urls
            foreach (var url in Urls)
            {
                // add task to list
                downloadTasksData.Add(Task.Run(() => GetImageResponseAndDownloadUrlAsync(url)));
            }

            // wait for downloads to return
            try
            {
                // wait for all service requests to finish
                await Task.WhenAll(downloadTasksData);

                // check for cancel click
                CancelSrc.Token.ThrowIfCancellationRequested();

                // change progress bar and label
                pBar1.Value = 0;
                pBar1.Maximum = pBar1.Maximum / 2;
                lbl1.Text = "Merging Image Tiles...";

                // merge images with image magick
                await Task.Run(() => MagickMergeAsync(), CancelSrc.Token);

                // dispose disposables
                CancelSrc.Dispose();
                Client.Dispose();

                // close form and discontinue requests
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // This means the task token was signalled, or a tile request or the merge failed
                Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + ex.Message); 

                // dispose disposables
                CancelSrc.Dispose();
                Client.Dispose();

                // close form
                this.Close();
            }
        }

        // consume RESTful service request via the HTTP GET method
        async Task<Dictionary<string, object>> GetImageResponseAndDownloadUrlAsync(string serviceUrl)
        {
            Dictionary<string, object> respInfo = new Dictionary<string,object>();
            string imgUrl = "";
            string xMin = "";
            string yMin = "";

            try
            {
                // construct http request
                using (HttpResponseMessage jsonResponse = await Client.GetAsync(serviceUrl, CancelSrc.Token))
                {
                    jsonResponse.EnsureSuccessStatusCode();

                    // increment progress bar
                    pBar1.BeginInvoke(new MethodInvoker(delegate { pBar1.PerformStep(); }));

                    // returns HTTP response message as string
                    var jsonString = await jsonResponse.Content.ReadAsStringAsync();

                    // get image url
                    var httpString = jsonString.Substring(jsonString.IndexOf("https:"));
                    imgUrl = httpString.Substring(0, httpString.IndexOf("\""));

                    // get x min
                    var xXmin = jsonString.Substring(jsonString.IndexOf("xmin"));
                    xMin = xXmin.Substring(xXmin.IndexOf(":") + 1, xXmin.IndexOf(",") - xXmin.IndexOf(":") - 1);

                    // get y min
                    var xYmin = jsonString.Substring(jsonString.IndexOf("ymin"));
                    yMin = xYmin.Substring(xYmin.IndexOf(":") + 1, xYmin.IndexOf(",") - xYmin.IndexOf(":") - 1);
                }
            }
            catch (TaskCanceledException ex) { Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + ex.Message); }

            // then save images to temp download folder
            try
            {
                await DownloadAndSave(imgUrl, ImagePath, xMin + "_" + yMin + Path.GetExtension(FileName));
            }
            catch (TaskCanceledException ex) { Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + ex.Message); }
            finally
            {
                // iterate progress bar
                pBar1.BeginInvoke(new MethodInvoker(delegate { pBar1.PerformStep(); }));
            }

            // return result
            return respInfo;
        }
                
        // download image file and save to folder
        async Task DownloadAndSave(string sourceFile, string destinationFolder, string destinationFileName)
        {
            try
            {
                // check for cancel click
                CancelSrc.Token.ThrowIfCancellationRequested();

                // get the file as a stream
                Stream fileStream = await GetFileStreamAsync(sourceFile);

                // save to temp path as file
                if (!fileStream.Equals(Stream.Null)) await SaveStream(fileStream, destinationFolder, destinationFileName);
            }
            catch (TaskCanceledException ex) { Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + ex.Message); }
        }

        // get stream data from http client
        async Task<Stream> GetFileStreamAsync(string fileUrl)
        {
            try
            {
                // check for cancel click
                CancelSrc.Token.ThrowIfCancellationRequested();

                // then return image
                return await Client.GetStreamAsync(fileUrl);
            }
            catch (TaskCanceledException ex)
            {
                Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + ex.Message);
                return Stream.Null;
            }            
        }
        
        // save stream data to file system
        async Task SaveStream(Stream fileStream, string destinationFolder, string destinationFileName)
        {
            try
            {
                // check for cancel click
                CancelSrc.Token.ThrowIfCancellationRequested();

                // create folder if not exists
                if (!Directory.Exists(destinationFolder)) Directory.CreateDirectory(destinationFolder);

                // save file
                string downloadPath = Path.Combine(destinationFolder, destinationFileName);
                using (FileStream outputFileStream = new FileStream(downloadPath, FileMode.CreateNew))
                {
                    await fileStream.CopyToAsync(outputFileStream);
                }
            }
            catch (TaskCanceledException ex) { Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + ex.Message); }
        }

        // merge tiles using the image magick library
        async Task MagickMergeAsync()
        { 
            // get images in directory
            string[] files = Directory.GetFiles(ImagePath);

            try
            {
                // create master image
                using (MagickImage output = new MagickImage(MagickColor.FromRgb(0,0,0), (uint)Xdim, (uint)Ydim))
                {
                    // set image properties
                    ExifProfile exif = new ExifProfile();
                    exif.SetValue(ExifTag.Software, "Civil 3D 2024 | DalnoLio Imagery");
                    exif.SetValue(ExifTag.Copyright, Copyright);
                    exif.SetValue(ExifTag.ImageDescription, ImgDesc);
                    output.SetProfile(exif);

                    // merge tiles
                    foreach (string file in files)
                    {
                        // check for cancel click
                        CancelSrc.Token.ThrowIfCancellationRequested();

                        // set insertion point from file name
                        string[] fName = Path.GetFileNameWithoutExtension(file).Split('_');
                        double x = double.Parse(fName[0], System.Globalization.CultureInfo.InvariantCulture);
                        double y = double.Parse(fName[1], System.Globalization.CultureInfo.InvariantCulture);

                        // then get pixel coords and draw point
                        int xp = Convert.ToInt32((x - Xorig) * ImgScale);
                        int yp = Ydim - Convert.ToInt32((y - Yorig) * ImgScale) - ImgSize;

                        // then insert image to main image
                        using (MagickImage m = new MagickImage(file))
                        {
                            output.Composite(m, xp, yp);

                            // then iterate progress bar
                            pBar1.BeginInvoke(new MethodInvoker(delegate { pBar1.PerformStep(); }));
                        }
                    }

                    // then iterate progress bar
                    pBar1.BeginInvoke(new MethodInvoker(delegate { pBar1.Value = 0; pBar1.Maximum = 100; }));
                    lbl1.BeginInvoke(new MethodInvoker(delegate { lbl1.Text = "Saving Composite Image..."; }));

                    // save compiled image
                    output.Progress += Output_Progress;
                    try { await output.WriteAsync(FileName, CancelSrc.Token); }
                    finally { output.Progress -= Output_Progress; }
                }
            }
            catch (TaskCanceledException ex) { Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + ex.Message); }
        }

        // for displaying ongoing output progress
        private void Output_Progress(object sender, ProgressEventArgs e)
        {
            try
            {
                pBar1.BeginInvoke(new MethodInvoker(delegate { pBar1.Value = e.Progress.ToInt32(); }));
            }
            catch
            {

            }
        }

        // merge tiles
        void MergeImages()
        {
            // create master image
            Bitmap output = new Bitmap(Xdim, Ydim);

            // get images in directory
            string[] files = Directory.GetFiles(ImagePath);

            // merge tiles
            using (Graphics g = Graphics.FromImage(output))
            {
                foreach (string file in files)
                {
                    // set insertion point from file name
                    string[] fName = Path.GetFileNameWithoutExtension(file).Split('_');
                    double x = double.Parse(fName[0]);
                    double y = double.Parse(fName[1]);

                    // then get pixel coords and draw point
                    int xp = Convert.ToInt32((x - Xorig) * ImgScale);
                    int yp = Ydim - Convert.ToInt32((y - Yorig) * ImgScale) - ImgSize;

                    // then draw image to master image
                    g.DrawImage(Image.FromFile(file), xp, yp);
                }
            }

            // then save image
            output.Save(FileName, System.Drawing.Imaging.ImageFormat.Jpeg);

            // cleanup
            output.Dispose();
        }
 
        #region UI Controls

        // cancel requests and close form
        private void BtnClick_Cancel(object sender, EventArgs e)
        {
            lbl1.Text = "Cancelling...";
            CancelSrc.Cancel();
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pBar1 = new System.Windows.Forms.ProgressBar();
            this.lbl1 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // pBar1
            // 
            this.pBar1.Location = new System.Drawing.Point(39, 9);
            this.pBar1.MarqueeAnimationSpeed = 30;
            this.pBar1.Name = "pBar1";
            this.pBar1.Size = new System.Drawing.Size(256, 23);
            this.pBar1.Step = 1;
            this.pBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pBar1.TabIndex = 0;
            // 
            // lbl1
            // 
            this.lbl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lbl1.Location = new System.Drawing.Point(6, 52);
            this.lbl1.Name = "lbl1";
            this.lbl1.Size = new System.Drawing.Size(292, 23);
            this.lbl1.TabIndex = 1;
            this.lbl1.Text = "Generating Image Tiles...";
            this.lbl1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnCancel
            // 
            this.btnCancel.BackgroundImage = global::DalnoLio.Properties.Resources.X16;
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(9, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(24, 24);
            this.btnCancel.TabIndex = 2;
            this.toolTip1.SetToolTip(this.btnCancel, "Cancel download");
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += BtnClick_Cancel;
            // 
            // DownloadMultiImagery
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(304, 81);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lbl1);
            this.Controls.Add(this.pBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(320, 120);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(320, 120);
            this.Name = "DownloadMultiImagery";
            this.Padding = new System.Windows.Forms.Padding(6);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DalnoLio Imagery";
            this.Shown += FormShown;
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar pBar1;
        private System.Windows.Forms.Label lbl1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
