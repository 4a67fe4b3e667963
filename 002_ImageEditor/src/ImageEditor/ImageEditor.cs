/*
 * Keeps one editable bitmap, along with its view and selection state, in static fields that every
 * method shares, and implements loading, saving, drawing and editing on it. A window point becomes
 * an image point by adding the scroll offset pos_x/pos_y and dividing by scale, and ImageToWnd
 * reverses that. Selection corners are stored in image coordinates. Crop, canvas resize, rotate
 * and reflect build a new bitmap and dispose the old one, so a reference to image held across
 * those calls ends up pointing at a disposed bitmap. Pixel work goes through ImageBits
 * GetPixel/SetPixel followed by Destroy, and rectangle copies go through ImageAPI.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace ImageEditor
{
	class ImageEditor
	{
		/// <summary>
		/// The working bitmap that all edits change; it is an in-memory copy, not the object read
		/// from disk.
		/// </summary>
		public static System.Drawing.Bitmap image = null;
		public static bool IsLoaded = false; 
		/// <summary>
		/// pos_x/pos_y are the scroll offset in window pixels, subtracted after scaling; scale is
		/// the ratio of window pixels to image pixels.
		/// </summary>
		public static float pos_x = 0, pos_y = 0, scale = 1.0f;
		public static string filename = null;
		/// <summary>
		/// The format recorded at load time, which Save(file) reuses; NewBitmap sets it to Bmp.
		/// </summary>
		public static System.Drawing.Imaging.ImageFormat Format;
		public static System.Drawing.Imaging.PixelFormat pformat;
		/// <summary>
		/// Selection corners in image pixels; the start corner is inclusive and the end corner
		/// exclusive when cropping or copying.
		/// </summary>
		public static PointF SelectionStart = new PointF(0, 0);
		public static PointF SelectionEnd = new PointF(0, 0);
		/// <summary>
		/// IsSelectedEnd is only ever true while IsSelectedStart is, because SetSelectionStart
		/// clears it and SetSelectionEnd requires the start.
		/// </summary>
		public static bool IsSelectedStart = false;
		public static bool IsSelectedEnd = false;
		public static int CurrentFrame;
		public static int CountFrames;
		/// <summary>
		/// Null for single-frame images; otherwise Page or Time, whichever GetFramesCount found
		/// with more than one frame.
		/// </summary>
		public static System.Drawing.Imaging.FrameDimension frames_type;
		public static bool fFixedProportion = false;
		/// <summary>
		/// Width-to-height ratio that SetSelectionEnd enforces while fFixedProportion is set.
		/// </summary>
		public static float proportion = 1.0f;
		/// <summary>
		/// Only the POLYGON and CURVE types of this tool get a live preview in DrawBitmap.
		/// </summary>
		public static GraphicTool tool = new GraphicTool(ToolType.SELECTION);
		/// <summary>
		/// Used by NewBitmap, EraseArea and the transparent-paste path; SetImageSize uses
		/// ToolParams.bgcolor instead.
		/// </summary>
		public static Color GlobalBkColor = Color.White;
		public static bool TransparentBackground = false;
		
		public static int GetFramesCount ( Image img, out System.Drawing.Imaging.FrameDimension type )
		{
			// Starts at 1 so that an exception from GetFrameCount, which is swallowed, leaves the
			// image treated as single-frame.
			int fcount = 1;
			FrameDimension fd = null;
			
			// Look for a Page first:
			fd = System.Drawing.Imaging.FrameDimension.Page;
			try {
				fcount = img.GetFrameCount( fd );
			}
			catch ( System.Exception exc ) { }
			// Page (multi-page TIFF style) is tried before Time (animated GIF style); the Time
			// lookup runs only when Page gives at most one frame.
			if ( fcount <= 1 ) {

				// Look for a Time otherwise:
				fd = System.Drawing.Imaging.FrameDimension.Time;
				try {
					fcount = img.GetFrameCount( fd );
				}
				catch ( System.Exception exc ) { }
				if ( fcount <= 1 )  {
					// A one-frame image reports a null dimension, which LoadBitmap(file, frame)
					// checks before calling SelectActiveFrame.
					type = null; return 1;
				}
			}

			// Success:
			type = fd;
			return fcount;
		}

		/// <summary>
		/// Loads the first frame of a file into a fresh in-memory copy and resets the view offset,
		/// the frame index and the selection.
		/// </summary>
		public static void LoadBitmap( string file )
		{			
			System.Drawing.Image img;

			// Clear selection
			ClearSelection();
		
			// Close the bitmap first
			if ( IsLoaded )
			{
				if ( image != null ) image.Dispose();
				IsLoaded = false;				
			}
			// Open new bitmap
			img = new Bitmap( file );
			// The format and pixel format are read from the file-backed image, because the copy
			// made next is a plain in-memory bitmap.
			Format = img.RawFormat;
			pformat = img.PixelFormat;
			// Copying lets the file-backed image be disposed at the end while the editor keeps its
			// own bitmap.
			image = new Bitmap(img);					
			filename = file;
			IsLoaded = true;
			pos_x = pos_y = 0;
			CurrentFrame = 0;
			// The frame count is computed on the file-backed image, since the copy holds only the
			// active frame.
			CountFrames = GetFramesCount( img, out frames_type );
	
			img.Dispose();
		}

		/// <summary>
		/// Same as LoadBitmap(file), except that it loads the frame at the given index, clamped
		/// into range.
		/// </summary>
		public static void LoadBitmap( string file, int frame )
		{
			System.Drawing.Image img;

			// Clear selection
			ClearSelection();
		
			// Close the bitmap first
			if ( IsLoaded )
			{
				if ( image != null ) image.Dispose();
				IsLoaded = false;
			}
			// Open new bitmap
			img = new Bitmap( file );

			// Frame count:
			CountFrames = GetFramesCount( img, out frames_type );
			
			// Frame index:
			if (frame < 0) frame = 0;
			// Clamp example: with CountFrames 3, a request for frame 5 becomes 2 and a request for
			// -1 becomes 0.
			if (frame >= CountFrames) frame = CountFrames - 1;
			if ( frames_type == null ) // It is one-frame image
			{
				CurrentFrame = 0;
			}
			else
			{
				CurrentFrame = frame;
				// The active frame has to be selected before the copy below, since new Bitmap(img)
				// copies only the active frame.
				img.SelectActiveFrame( frames_type, frame );
			}

			Format = img.RawFormat;
			pformat = img.PixelFormat;
			image = new Bitmap(img);					
			filename = file;
			IsLoaded = true;
			pos_x = pos_y = 0;
	
			img.Dispose();
		}

		/// <summary>
		/// The selection is cleared even when nothing is loaded; IsLoaded is reset before the
		/// disposal.
		/// </summary>
		public static void CloseBitmap()
		{
			// Clear selection
			ClearSelection();
			if ( !IsLoaded ) return;
			IsLoaded = false;
			if ( image == null ) return;
			image.Dispose();
		}
		
		/// <summary>
		/// Paints the scaled image shifted by the scroll offset, then the selection box and any
		/// polygon or curve preview; ClipRect is not used.
		/// </summary>
		public static void DrawBitmap( Graphics g, RectangleF ClipRect )
		{
			Rectangle selection=new Rectangle();
			if ( !IsLoaded ) return;
			if ( image == null ) return;
	
			// The image is drawn at its scaled size, so window point (0,0) shows image point
			// (pos_x/scale, pos_y/scale).
			g.DrawImage(image, -pos_x, -pos_y, image.Width*scale, image.Height*scale );

			if ( IsSelectedStart && IsSelectedEnd )
			{
				// The corners go through the same image-to-window mapping as ImageToWnd.
				PointF p1 = new PointF (SelectionStart.X * scale - pos_x, SelectionStart.Y*scale-pos_y);
				PointF p2 = new PointF (SelectionEnd.X * scale - pos_x, SelectionEnd.Y *scale- pos_y);
				// The local copies are normalised so FromLTRB gets left <= right; the stored
				// selection is left as it is.
				CorrectSelection(ref p1, ref p2);
				Pen p = new Pen(Color.Black);
				p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				
				selection = Rectangle.FromLTRB((int)p1.X, (int)p1.Y, (int)p2.X, (int)p2.Y);
				// A solid white outline under the black dashed one keeps the box visible on both
				// dark and light pixels.
				g.DrawRectangle(Pens.White, selection);
				g.DrawRectangle(p ,selection);
				p.Dispose();
			}
			if (tool.type==ToolType.POLYGON || tool.type==ToolType.CURVE) tool.PreviewTool (g);
			
		}
		
		/// <summary>
		/// Fits the width first, then falls back to the height if the scaled height would overflow.
		/// Image 500x1000 in a 400x300 window: scale 0.8 gives height 800 &gt; 300, so scale
		/// becomes 0.3.
		/// </summary>
		public static void FitToWindow(int nwidth, int nheight)
		{
			int x = nwidth;
			if ( !IsLoaded ) return;
			scale = (float)x / image.Width;
			int y = (int)(scale * image.Height);
			if ( y > nheight )
			{
				scale = (float)nheight / (float)image.Height;
			}
		}
		
		public static void ScaleImage(float s)
		{
			scale = s;
		}
	
		/// <summary>
		/// Converts a window point to image pixels and clamps it to [0, size-1]. Example: scale 2,
		/// pos_x 10, xw 30 gives x 20. Any previous end corner is dropped.
		/// </summary>
		public static void SetSelectionStart( float xw, float yw )
		{
			PointF pt = new PointF();
			if ( !IsLoaded ) return;
			pt.X = (xw + pos_x)/scale;
			if ( pt.X < 0 ) pt.X = 0;
			if ( pt.X >= image.Width ) pt.X = image.Width -1;
			pt.Y = (yw+pos_y)/scale;
			if ( pt.Y < 0 ) pt.Y = 0;
			if ( pt.Y >= image.Height ) pt.Y = image.Height -1;
			
			SelectionStart = pt;
			IsSelectedStart = true;
			IsSelectedEnd = false;
		}
		
		/// <summary>
		/// Records the second corner using the same conversion and clamping as SetSelectionStart;
		/// the start must already be set.
		/// </summary>
		public static void SetSelectionEnd( float xw, float yw )
		{
			PointF pt = new PointF();
			int dx, dy;
			int sgn;
			if ( !IsLoaded ) return;
			if ( !IsSelectedStart ) return;
			

			pt.X = (xw + pos_x)/scale;
			if ( pt.X < 0 ) pt.X = 0;
			if ( pt.X >= image.Width ) pt.X = image.Width -1;
			pt.Y = (yw+pos_y)/scale;
			if ( pt.Y < 0 ) pt.Y = 0;
			if ( pt.Y >= image.Height ) pt.Y = image.Height -1;

			// Corners are compared after truncation, so a click that stays inside the start pixel
			// cancels the whole selection and does not make a zero-size one.
			if ( ((int)pt.X == (int)SelectionStart.X) && ((int)pt.Y == (int)SelectionStart.Y) )
			{
				// Special case: x1==x2 and y1==y2
				IsSelectedStart = false;
				IsSelectedEnd = false;
				return;
			}
						
			SelectionEnd = pt;
			IsSelectedEnd = true;

			// Fixed proportion mode
			if ( fFixedProportion )
			{
				// Fix width
				dy = (int)Math.Abs(SelectionEnd.Y - SelectionStart.Y);
				dx = (int)(dy * proportion);
				sgn = Math.Sign(SelectionEnd.X - SelectionStart.X);
				SelectionEnd.X = SelectionStart.X + dx*sgn;
				if ( SelectionEnd.X >= image.Width ) 
					SelectionEnd.X = image.Width -1;
				if ( SelectionEnd.X < 0 ) 
					SelectionEnd.X = 0;
			}
		}
		
		/// <summary>
		/// Marks the whole image as selected.
		/// </summary>
		public static void SelectAll()
		{
			if ( !IsLoaded ) return;
			SelectionStart = new PointF(0,0);
			// The end corner is exclusive (see CropImage), so it lies one past the last pixel.
			SelectionEnd = new PointF( image.Width, image.Height );
			IsSelectedEnd = true;
			IsSelectedStart = true;
		}
		
		public static void ClearSelection()
		{
			IsSelectedEnd = false;
			IsSelectedStart = false;
		}
		
		/// <summary>
		/// Swaps coordinates so the start corner is top-left. Crop, Copy and Cut compute width and
		/// height as end minus start, so they rely on this order.
		/// </summary>
		public static void CorrectSelection()
		{
			if ( !IsLoaded ) return;
			if ( !IsSelectedStart ) return;
			if ( !IsSelectedEnd ) return;
			if ( SelectionStart.X > SelectionEnd.X )
			{
				float temp = SelectionStart.X;
				SelectionStart.X = SelectionEnd.X;
				SelectionEnd.X = temp;
			}
			if ( SelectionStart.Y > SelectionEnd.Y )
			{
				float temp = SelectionStart.Y;
				SelectionStart.Y = SelectionEnd.Y;
				SelectionEnd.Y = temp;
			}
		}
		
		/// <summary>
		/// Normalises two arbitrary points in the same way without touching the stored selection;
		/// DrawBitmap uses it on window-space corners.
		/// </summary>
		public static void CorrectSelection(ref PointF x1, ref PointF x2)
		{
			if ( x1.X > x2.X )
			{
				float temp = x1.X;
				x1.X = x2.X;
				x2.X = temp;
			}
			if ( x1.Y > x2.Y )
			{
				float temp = x1.Y;
				x1.Y = x2.Y;
				x2.Y = temp;
			}
		}
		
		/// <summary>
		/// Replaces the image with the selected region. Start (10.7, 5.2) and end (50.9, 25)
		/// truncate to x 10, y 5, width 40, height 20, with the end column and row excluded.
		/// </summary>
		public static void CropImage()
		{
			Bitmap img = null;
			if ( !IsLoaded ) return;
			if ( !IsSelectedStart ) return;
			if ( !IsSelectedEnd ) return;
			
			int width, height;
			int x = (int)SelectionStart.X;
			int y = (int)SelectionStart.Y;
			width = (int)SelectionEnd.X - x;
			height = (int)SelectionEnd.Y - y;
			// The old pixels are copied aside before image is disposed and then reassigned to the
			// smaller bitmap.
			img = new Bitmap(image);
			image.Dispose();
			image = new Bitmap(width, height);
			// The scroll offset is reset because the old offset may lie beyond the smaller image.
			IsLoaded = true; pos_x = pos_y = 0;
			ImageAPI.CopyRectangle( image, img, new Point(0,0), new Point(x, y), width, height );
			 
			img.Dispose();
			ClearSelection();
				
		}
		
		/// <summary>
		/// Matching is exact and case-sensitive, so only the listed spellings are recognised; a
		/// mixed-case spelling such as ".Jpg" and any unknown extension fall through to Bmp.
		/// </summary>
		public static System.Drawing.Imaging.ImageFormat GetExtFormat (string ext)
		{
			switch ( ext )	{
				case ".bmp": return ImageFormat.Bmp;
				case ".jpg": return ImageFormat.Jpeg;
				case ".JPG": return ImageFormat.Jpeg;
				case ".jpeg": return ImageFormat.Jpeg;
				case ".JPEG": return ImageFormat.Jpeg;
				case ".jpe": return ImageFormat.Jpeg;
				case ".JPE": return ImageFormat.Jpeg;
				case ".jfif": return ImageFormat.Jpeg;
				case ".JFIF": return ImageFormat.Jpeg;
				case ".gif": return ImageFormat.Gif;
				case ".GIF": return ImageFormat.Gif;
				case ".tif": return ImageFormat.Tiff;
				case ".tiff": return ImageFormat.Tiff;
				case ".TIF": return ImageFormat.Tiff;
				case ".TIFF": return ImageFormat.Tiff;
				case ".png": return ImageFormat.Png;
				case ".PNG": return ImageFormat.Png;
				default: return ImageFormat.Bmp;
			}
		}
		
		/// <summary>
		/// Saves with the format recorded at load time (Bmp after NewBitmap or a free-angle
		/// Rotate).
		/// </summary>
		public static void Save(string file)
		{
			Save(file, Format);
		}
		
		public static void Save( string file, System.Drawing.Imaging.ImageFormat f )
		{
			image.Save(file, f);			
		}
		
		/// <summary>
		/// Inverse of ImageToWnd: with scale 2 and pos 10, window 30 maps to image 20, and image 20
		/// maps back to window 30.
		/// </summary>
		public static PointF WndToImage( PointF pw )
		{
			PointF pi = new PointF();
			pi.X = (pw.X + pos_x) / scale;
			pi.Y = (pw.Y + pos_y) / scale;
			return pi;
		}
		
		public static PointF ImageToWnd( PointF pi )
		{
			PointF pw = new PointF();
			pw.X = pi.X * scale - pos_x;
			pw.Y = pi.Y * scale - pos_y;
			
			return pw;
		}
		
		/// <summary>
		/// Extracts the selection into a separate bitmap, with the same truncation as CropImage,
		/// and puts it on the clipboard; the image is left unchanged.
		/// </summary>
		public static void Copy()
		{
			// Copy selection into clipboard
			Bitmap img = null;
			if ( !IsLoaded ) return;
			if ( !IsSelectedStart ) return;
			if ( !IsSelectedEnd ) return;
			
			int width, height;
			int x = (int)SelectionStart.X;
			int y = (int)SelectionStart.Y;
			width = (int)SelectionEnd.X - x;
			height = (int)SelectionEnd.Y - y;
			img = new Bitmap(width, height);
			ImageAPI.CopyRectangle( img, image, new Point(0,0), new Point(x, y), width, height );
			Clipboard.SetImage( img ); 
			img.Dispose();
		}
		
		/// <summary>
		/// Same extraction as Copy, then the source rectangle is cleared in the image through
		/// ImageAPI.DeleteRectangle before the clipboard is set.
		/// </summary>
		public static void Cut()
		{
			// Copy selection into clipboard and fill empty area with global background color
			Bitmap img = null;
			if ( !IsLoaded ) return;
			if ( !IsSelectedStart ) return;
			if ( !IsSelectedEnd ) return;
			
			int width, height;
			int x = (int)SelectionStart.X;
			int y = (int)SelectionStart.Y;
			width = (int)SelectionEnd.X - x;
			height = (int)SelectionEnd.Y - y;
			img = new Bitmap(width, height);
			ImageAPI.CopyRectangle( img, image, new Point(0,0), new Point(x, y), width, height );
			ImageAPI.DeleteRectangle(image, new Rectangle(x,y,width,height));
			
			Clipboard.SetImage( img ); 
			img.Dispose();
		}
		
		/// <summary>
		/// Pastes at the selection start, or at (0,0) when there is none, clipping the clipboard
		/// picture to the selection when both corners are set.
		/// </summary>
		public static void Paste()
		{
			// Paste clipboard at selection start position
			Bitmap img = null;
			if ( !IsLoaded ) return;
			if ( !Clipboard.ContainsImage() ) return;
			// The clipboard image is copied and disposed at once, so only the copy is kept.
			using ( Image clip = Clipboard.GetImage() ) img = new Bitmap( clip );
			// Clipboard bitmap dimensions
			int width = img.Width;
			int height = img.Height;
			int w, h;
			int sx, sy;
			// Selection bounds
			if ( IsSelectedStart )
			{
				sx = (int)SelectionStart.X;
				sy = (int)SelectionStart.Y;
			}
			else
			{
				sx = 0; sy = 0;
			}
			// With a full selection, the paste area is the selection size and the image keeps its
			// dimensions.
			if ( IsSelectedStart && IsSelectedEnd )
			{
				w = (int)SelectionEnd.X - sx;
				h = (int)SelectionEnd.Y - sy;
			}
			else // Extend image
			{
				// Otherwise the canvas grows to the larger of each dimension. Image 300x200 with a
				// 400x100 clip becomes 400x200, and the clip is pasted at 400x100.
				if ( width >= image.Width ) w = width;
				else w = image.Width;
				if ( height >= image.Height ) h = height;
				else h = image.Height;
				SetImageSize ( w, h );
			}
			
			// Adjust clipboard and selection bounds
			if ( w != 0 && h != 0 )
			{
				if ( w < width ) width = w;
				if ( h < height ) height = h;
			}
			// Paste
			if ( !TransparentBackground )
			{
				ImageAPI.CopyRectangle( image, img, new Point(sx, sy), new Point(0,0), width, height );
			}
			else
			{
				ImageAPI.CopyRectangleWithTransparency( image, img, new Point(sx, sy), new Point(0,0), width, height, GlobalBkColor );
			}
			img.Dispose();
		}


		/// <summary>
		/// Replaces any loaded image with a 500x500 bitmap filled with GlobalBkColor and resets the
		/// format, file name, offset and frame info.
		/// </summary>
		public static void NewBitmap()
		{
			Brush b = new SolidBrush( ImageEditor.GlobalBkColor );
			Graphics g = null; 
			if ( IsLoaded ) CloseBitmap();

			// Create bitmap
			image = new Bitmap( 500, 500 );
			g = Graphics.FromImage( image );
			// Erase background
			g.FillRectangle( b, new Rectangle( 0, 0, 500, 500 ) );

			g.Dispose();
			b.Dispose();
			Format = System.Drawing.Imaging.ImageFormat.Bmp;
			pformat = image.PixelFormat;
			filename = "";
			IsLoaded = true;
			pos_x = pos_y = 0;
			CurrentFrame = 0;
			CountFrames = 1;
		}
		
		/// <summary>
		/// Returns false for points outside the image, which serves as the bounds check for Fill.
		/// The test is Color equality, which is stricter than the RGB-only comparison at the start
		/// of Fill.
		/// </summary>
		public static bool IsPointColor(ImageBits bits, Point p, Color c)
		{
			if (p.X >= image.Width || p.X<0 || p.Y>=image.Height || p.Y<0) return false;
			if (c == bits.GetPixel (p.X,p.Y)) return true;
			return false;
		}

		/// <summary>
		/// Breadth-first 4-neighbour flood fill that recolours every pixel connected to the start
		/// point and matching its original colour.
		/// </summary>
		public static void Fill(Point point, Color NewColor)
		{
			Color bgcolor;
			Point temp = new Point(0,0);
			Point newpt = new Point(0,0);
			ImageBits bits = new ImageBits(image);
			System.Collections.Generic.Queue<Point> q = new System.Collections.Generic.Queue<Point>();
			if ( !ImageEditor.IsLoaded ) return;
		
			bgcolor = bits.GetPixel (point.X,point.Y);
			// Only RGB is compared here, so a fill that would change nothing but alpha returns
			// early.
			if ( bgcolor.R==NewColor.R && bgcolor.B==NewColor.B && bgcolor.G==NewColor.G )
			{
				// Same pixel color, no need to flood fill.
				bits.Destroy();
				return;
			}
			q.Enqueue(point);
			while (q.Count != 0) {
				temp = q.Dequeue();
		
				// Change current point if pixelcolor is the same
				if ( IsPointColor( bits, temp, bgcolor ) ) 
				{
					bits.SetPixel (temp.X,temp.Y,NewColor);
					// Right point
					newpt = new Point(temp.X+1, temp.Y);
					if ( IsPointColor( bits, newpt, bgcolor ) ) q.Enqueue(newpt);
					// Down point
					newpt = new Point(temp.X, temp.Y+1);
					if ( IsPointColor( bits, newpt, bgcolor ) ) q.Enqueue(newpt);
					// Left point
					newpt = new Point(temp.X-1, temp.Y);
					if ( IsPointColor( bits, newpt, bgcolor ) ) q.Enqueue(newpt);
					// Top point
					newpt = new Point(temp.X, temp.Y-1);
					if ( IsPointColor( bits, newpt, bgcolor ) ) q.Enqueue(newpt);																		
				}
			}			
			bits.Destroy();
		}

		/// <summary>
		/// Draws text with the current tool colour and font, inside the selection box if there is
		/// one, otherwise across the whole image; DrawString wraps the text to the rectangle.
		/// </summary>
		public static void DrawText( string text )
		{
			Graphics g; 
			Brush textbrush;
			RectangleF textrect = new RectangleF ();
			if ( !ImageEditor.IsLoaded ) return;
			if ( !IsSelectedStart || !IsSelectedEnd )
			{
				// Extents 
				textrect.X = 0;
				textrect.Y = 0;
				textrect.Width = image.Width;
				textrect.Height = image.Height;
			}
			else
			{
				// Selected text box
				textrect.X = SelectionStart.X;
				textrect.Y = SelectionStart.Y;
				textrect.Width = SelectionEnd.X - SelectionStart.X;
				textrect.Height = SelectionEnd.Y - SelectionStart.Y;
			}

			textbrush = new SolidBrush( ToolParams.color );
			g = Graphics.FromImage( image );
			g.DrawString( text, ToolParams.font, textbrush, textrect );
			textbrush.Dispose();
			g.Dispose();
		}

		/// <summary>
		/// Scales the image to w by h through ImageAPI and resets the scroll offset; the selection
		/// is not adjusted.
		/// </summary>
		public static void ResizeImage( int w, int h )
		{
			if ( !ImageEditor.IsLoaded ) return;
			ImageAPI.ResizeImage( ref image, w, h );
			pos_x = pos_y = 0;
		}

		/// <summary>
		/// Changes the canvas size without scaling: the old image is drawn at the top-left corner,
		/// and any added area is filled with ToolParams.bgcolor. A smaller size crops the right and
		/// bottom.
		/// </summary>
		public static void SetImageSize( int w, int h )
		{
			Bitmap bmp = null;
			Graphics g = null;
			Brush b = null;
			// Fill the image with bgcolor color
			// and copy old image
			bmp = new Bitmap(image);
			image.Dispose();
			image = new Bitmap(w, h);
			g = Graphics.FromImage( image );
			b = new SolidBrush(ToolParams.bgcolor);
			g.FillRectangle(b, 0, 0, w, h);
			g.DrawImage(bmp, 0, 0);
			b.Dispose();
			g.Dispose();
			bmp.Dispose();
		}

		/// <summary>
		/// Half-open test, inclusive at the start corner and exclusive at the end, which matches
		/// the crop and copy extents; pt is passed by ref but not changed.
		/// </summary>
		public static bool IsPointInSelection( ref PointF pt )
		{
			if ( !ImageEditor.IsLoaded ) return false;
			if ( !IsSelectedStart ) return false;
			if ( !IsSelectedEnd ) return false;
			if  (
			( pt.X >= SelectionStart.X ) &&
			( pt.X < SelectionEnd.X ) &&
			( pt.Y >= SelectionStart.Y ) &&
			( pt.Y < SelectionEnd.Y ) )
				return true;
			return false;
		}

		/// <summary>
		/// Fills the selection with GlobalBkColor; testing IsSelectedEnd alone is enough because it
		/// implies a start corner.
		/// </summary>
		public static void EraseArea()
		{
			if (!ImageEditor.IsLoaded || !IsSelectedEnd) return;
			Graphics g;
			Brush fillbrush = new SolidBrush (GlobalBkColor);
			RectangleF area = RectangleF.FromLTRB ( SelectionStart.X, SelectionStart.Y, SelectionEnd.X, SelectionEnd.Y);
			g = Graphics.FromImage( ImageEditor.image);
			g.FillRectangle(fillbrush, area);
			g.Dispose();
			fillbrush.Dispose();
		}

		/// <summary>
		/// Truncates angle to an int: 90, 180 and 270 use lossless RotateFlip in place, and any
		/// other angle resamples into an enlarged canvas.
		/// </summary>
		public static void Rotate( double angle )
		{
			Bitmap bitmap = null;
			if ( (int)angle == 90 ) 
			{
				image.RotateFlip( RotateFlipType.Rotate90FlipNone);
				return;
			}
			if ( (int)angle == 180 ) 
			{
				image.RotateFlip( RotateFlipType.Rotate180FlipNone);
				return;
			}
			if ( (int)angle == 270 ) 
			{
				image.RotateFlip( RotateFlipType.Rotate270FlipNone);
				return;
			}
			
			int x, y, width, height;
			Color c;
			
			// Angle in degrees converted to radians; positive angles rotate in screen coordinates,
			// where y points down.
			double cos_a = Math.Cos (Math.PI*angle/180.0);
			double sin_a = Math.Sin (Math.PI*angle/180.0);

			// New image dimension
			int rotwidth = (int)(image.Width*cos_a);
			int stretchwidth = (int)(image.Width*sin_a);
			
			int stretchheight = (int)(image.Width*cos_a - image.Height*sin_a);
			int rotheight = (int)(image.Width*sin_a + image.Height*cos_a);

			int rotwidth2 = (int)(-image.Height*sin_a);
			int rotheight2 = (int)(image.Height*cos_a);
			
			// The bounding box of those corners is the new size. Example W100, H50 at 30 degrees:
			// x spans -25..86 and y spans 0..93, giving 111x93.
			int minx = Math.Min ( Math.Min (0, rotwidth), Math.Min(stretchheight, rotwidth2) );
			int maxx = Math.Max ( Math.Max (0, rotwidth), Math.Max(stretchheight, rotwidth2) );
			
			int miny = Math.Min ( Math.Min (0, stretchwidth), Math.Min(rotheight, rotheight2) );
			int maxy = Math.Max ( Math.Max (0, stretchwidth), Math.Max(rotheight, rotheight2) );

			bitmap = new Bitmap(image);
			image.Dispose();
			// NewBitmap also resets the file name to empty, the format to Bmp and the frame count
			// to 1, so a later Save(file) writes BMP.
			ImageEditor.NewBitmap();
			SetImageSize ( maxx-minx, maxy-miny );
			width = bitmap.Width;
			height = bitmap.Height;
			
			ImageBits srcbits = new ImageBits (bitmap);
			ImageBits dstbits = new ImageBits (image);

			// Fill image
			for (y=0; y<image.Height; y++)
			{
				for (x=0; x<image.Width; x++)
				{
					
					// Source image pixel
					int tx = (int)( (x+minx)*cos_a + (y+miny)*sin_a);
					int ty = (int)( (-(x+minx))*sin_a + (y+miny)*cos_a );
					
					if ( tx >= 0 && tx < width && ty >= 0 && ty < height )
					{
						// Inside area
						c = srcbits.GetPixel(tx, ty);
					}
					else
					{
						// Outsize area
						c = Color.White;
					}
					// Store pixel
					dstbits.SetPixel(x, y, c);
				}
			}
			
			// Clear bits
			srcbits.Destroy();
			dstbits.Destroy();
			bitmap.Dispose();
			IsLoaded = true;
		}

		/// <summary>
		/// Mirrors the image into a new bitmap of the same size; Vert true flips top to bottom,
		/// false flips left to right.
		/// </summary>
		public static void Reflect( bool Vert )
		{
			// A separate source copy is needed because writing mirrored pixels in place would
			// overwrite pixels not yet read.
			Bitmap bitmap = new Bitmap (image);
			image.Dispose();
			image = new Bitmap (bitmap.Width, bitmap.Height);
			int x, y;
			ImageBits srcbits = new ImageBits (bitmap);
			ImageBits dstbits = new ImageBits (image);
			Color c;
			if (Vert)
			{
				for (x = 0; x < image.Width; x++) {
					for (y = 0; y < image.Height; y++) {
						c = srcbits.GetPixel (x, image.Height - 1 - y);
						dstbits.SetPixel (x, y, c);
					}
				}
			}
			else
			{
				for (y = 0; y < image.Height; y++) {
					for (x = 0; x < image.Width; x++) {
						c = srcbits.GetPixel (image.Width - 1 - x, y);
						dstbits.SetPixel (x, y, c);
					}
				}
			}
			srcbits.Destroy();
			dstbits.Destroy();
			bitmap.Dispose();
		}

		/// <summary>
		/// Returns a new filtered bitmap that the caller owns; input is only copied and never
		/// changed.
		/// </summary>
		public static Bitmap ApplyPixelFilter (Bitmap input, PixelFilter pf, object param)
		{
			int x, y;
			Color pixel;
			int r, g, b;
			
			Bitmap bitmap = new Bitmap (input);
			// An unmodified copy used by the 3x3 filters, so each output pixel is computed from
			// original neighbours and not from ones already filtered.
			Bitmap bitmaptemp = new Bitmap (bitmap);
			ImageBits srcbits = null;
		
			ImageBits resultbits = new ImageBits (bitmap);

			switch (pf)
			{
			case PixelFilter.INVERT:
				// Invert pixel color
				for (x = 0; x < bitmap.Width; x++) {
					for (y = 0; y < bitmap.Height; y++) {
						pixel = resultbits.GetPixel (x, y);
						b = 255 - pixel.B;
						r = 255 - pixel.R;
						g = 255 - pixel.G;
						// Alpha is dropped; (10,200,30) becomes (245,55,225).
						pixel = Color.FromArgb (r, g, b);
						resultbits.SetPixel (x, y, pixel);
					}
				}
				break;
			case PixelFilter.BLACKNWHITE:
				// Apply intesity formula for each pixel
				for (x = 0; x < bitmap.Width; x++) {
					for (y = 0; y < bitmap.Height; y++) {
						pixel = resultbits.GetPixel (x, y);
						// Weighted luminance whose weights add up to 1, so the result stays within
						// 0..255: (100,150,200) gives 30+88.5+22, truncated to 140.
						r = (int)(0.3f * pixel.R + 0.59f * pixel.G + 0.11f * pixel.B);
						pixel = Color.FromArgb (r, r, r);
						resultbits.SetPixel (x, y, pixel);
					}
				}
				break;
			
			case PixelFilter.BRIGHTNESS:
				// param must be a boxed int; it is added to each channel and the result is
				// clamped, so +50 turns 230 into 255.
				int bright = (int)param;
				// Apply brightness to each pixel
				for (x = 0; x < bitmap.Width; x++) {
					for (y = 0; y < bitmap.Height; y++) {
						pixel = resultbits.GetPixel (x, y);
						r = pixel.R + bright;
						if (r < 0) r = 0;
						if (r > 0xFF) r = 0xFF;
						g = pixel.G + bright;
						if (g < 0) g = 0;
						if (g > 0xFF) g = 0xFF;
						b = pixel.B + bright;
						if (b < 0) b = 0;
						if (b > 0xFF) b = 0xFF;
						pixel = Color.FromArgb (r, g, b);
						resultbits.SetPixel (x, y, pixel);
					}
				}
				break;

			case PixelFilter.EMBOSS:
				srcbits = new ImageBits(bitmaptemp);
				// Apply cenral filter matrix
				for (x = 1; x < bitmap.Width - 1; x++) {
					for (y = 1; y < bitmap.Height - 1; y++) {
						pixel = ImageEditor.MatrixFilter (srcbits, x, y, PixelFilter.EMBOSS);
						resultbits.SetPixel (x, y, pixel);
					}
				}
				srcbits.Destroy();
				bitmaptemp.Dispose();
				break;

			case PixelFilter.BLUR:
				srcbits = new ImageBits(bitmaptemp);
				// Apply cenral filter matrix
				for (x = 1; x < bitmap.Width - 1; x++) {
					for (y = 1; y < bitmap.Height - 1; y++) {
						pixel = ImageEditor.MatrixFilter (srcbits, x, y, PixelFilter.BLUR);
						resultbits.SetPixel (x, y, pixel);
					}
				}
				srcbits.Destroy();
				bitmaptemp.Dispose();
				break;

			case PixelFilter.CLEAN:
				srcbits = new ImageBits(bitmaptemp);
				// Apply cenral filter matrix
				for (x = 1; x < bitmap.Width - 1; x++) {
					for (y = 1; y < bitmap.Height - 1; y++) {
						pixel = ImageEditor.MatrixFilter (srcbits, x, y, PixelFilter.CLEAN);
						resultbits.SetPixel (x, y, pixel);
					}
				}
				srcbits.Destroy();
				bitmaptemp.Dispose();
				break;

			case PixelFilter.MUAR:
				// Interpolate with other image
				MuarParams mp = (MuarParams)param;
				int width = bitmap.Width, height = bitmap.Height;
				if (mp.bmp2.Width < width) width = mp.bmp2.Width;
				if (mp.bmp2.Height < height) height = mp.bmp2.Height;
				srcbits = new ImageBits (mp.bmp2);
				for (x = 0; x < width; x++) {
					for (y = 0; y < height; y++) {
						Color p2 = srcbits.GetPixel (x, y);
						pixel = resultbits.GetPixel (x, y);
						r = (int)(mp.f * p2.R + (1.0f - mp.f) * pixel.R);
						b = (int)(mp.f * p2.B + (1.0f - mp.f) * pixel.B);
						g = (int)(mp.f * p2.G + (1.0f - mp.f) * pixel.G);
						pixel = Color.FromArgb (r, g, b);
						resultbits.SetPixel (x, y, pixel);
					}
				}
				srcbits.Destroy();
				break;
			}

			resultbits.Destroy();
			bitmaptemp.Dispose();
			return bitmap;
		}

		/// <summary>
		/// Computes one output pixel from the 3x3 neighbourhood of (x,y); the caller has to keep x
		/// and y at least one pixel away from every edge.
		/// </summary>
		public static Color MatrixFilter( ImageBits bm, int x, int y, PixelFilter pf )
		{
			Color pixel = bm.GetPixel(x, y);
			Color bc = bm.GetPixel(x, y - 1);
			Color tc = bm.GetPixel(x, y + 1);
			Color tlc = bm.GetPixel(x - 1, y - 1);
			Color lc = bm.GetPixel(x - 1, y);
			Color blc = bm.GetPixel(x - 1, y + 1);
			Color trc = bm.GetPixel(x + 1, y - 1);
			Color rc = bm.GetPixel(x + 1, y);
			Color brc = bm.GetPixel(x + 1, y + 1);
			int r=0, g=0, b=0;
			System.Collections.Generic.SortedList<byte, byte> red = new System.Collections.Generic.SortedList<byte, byte>(9, 
				new ByteComparer() );
			System.Collections.Generic.SortedList<byte, byte> green = new System.Collections.Generic.SortedList<byte, byte>(9, 
				new ByteComparer() );
			System.Collections.Generic.SortedList<byte, byte> blue = new System.Collections.Generic.SortedList<byte, byte>(9, 
				new ByteComparer() );
		
			switch (pf)
			{
			case PixelFilter.EMBOSS:
				// Calculate emboss for each component
				r = tlc.R + lc.R - blc.R +
					bc.R - tc.R + trc.R -
					rc.R - brc.R;

				g = tlc.G + lc.G - blc.G +
					bc.G - tc.G + trc.G -
					rc.G - brc.G;

				b = tlc.B + lc.B - blc.B +
					bc.B - tc.B + trc.B -
					rc.B - brc.B;

				// Lighten
				r += 128;
				if (r > 0xFF) r = 0xFF;
				if (r < 0) r = 0;
				b += 128;
				if (b > 0xFF) b = 0xFF;
				if (b < 0) b = 0;
				g += 128;
				if (g > 0xFF) g = 0xFF;
				if (g < 0) g = 0;

				// New pixel
				pixel = Color.FromArgb (r, g, b);
				return pixel;
			
			case PixelFilter.BLUR:
				// Summary component's values
				for (int ix = x - 1; ix <= x + 1; ix++) {
					for (int iy = y - 1; iy <= y + 1; iy++) {
						pixel = bm.GetPixel (ix, iy);
						r += pixel.R;
						g += pixel.G;
						b += pixel.B;
					}
				}
				// New pixel
				// Average values
				bc = Color.FromArgb (r / 9, g / 9, b / 9);
				return bc;
			
			case PixelFilter.CLEAN:
				// Remove noise
				for (int ix = x - 1; ix <= x + 1; ix++) {
					for (int iy = y - 1; iy <= y + 1; iy++) {
						pixel = bm.GetPixel (ix, iy);
						blue.Add (pixel.B, pixel.B);
						red.Add (pixel.R, pixel.R);
						green.Add (pixel.G, pixel.G);
					}
				}
				// With all nine values kept in sorted order, index 4 is the middle one, giving a
				// per-channel median.
				r = red.ElementAt (4).Key;
				g = green.ElementAt (4).Key;
				b = blue.ElementAt (4).Key;
				pixel = Color.FromArgb (r, g, b);
				return pixel;

			default:
				// Unhandled filter types return the pixel at (x-1, y-1).
				return tlc;
			}
		}
	}
}
