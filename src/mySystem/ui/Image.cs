/*
 * Wraps Unity textures and audio clips as image and sound objects. An Image is created blank or
 * decoded from bytes, or from an InputStream that is first read whole into a buffer, and it owns
 * its Texture2D until unuse or dispose destroys it. MediaManager is a static factory that hands
 * out MediaImageImpl and SoundMP3 objects. MediaImageImpl keeps its source and decodes a new Image
 * on every getImage call. SoundMP3 loads its clip from Unity Resources by file name.
 */
using System;
using UnityEngine;
using mySystem.io;

namespace mySystem.ui
{
    public class Image
	{
		private Texture2D image_;
		private int witdh_;
		private int height_;
        protected string name_ = string.Empty;

		public Image()
		{
		}

		public static Image createImage(int w, int h)
		{
			Image i = new Image();
			// Apply uploads the pixel change to the GPU. Without it, the white pixel set at (0,0)
			// would stay only in CPU memory.
			i.image_ = new Texture2D(w, h, TextureFormat.ARGB32, false);

            i.image_.SetPixel(0, 0, Color.white);

            i.image_.Apply ();            

			i.witdh_ = w;
			i.height_ = h;

			return i;
		}

		public object getImage ()
		{
			return image_;
		}

		public static Image load (InputStream input)
		{
			return load (input, false);
		}

		public static Image load (byte[] data)
		{
			return load (data, false);
		}

		public static Image load (InputStream input, bool rgb)
		{
			// The buffer is sized from the underlying stream's full length, so the whole stream is
			// read in one call.
			byte[] data = new byte[input.reader_.BaseStream.Length];

			input.read (data);

			return load (data);
		}

		public static Image load (byte[] data, bool rgb)
		{
			// The 1x1 size is only a placeholder. LoadImage resizes the texture to the decoded
			// image, which is why width and height are read afterwards.
			Texture2D image_ = new Texture2D (1, 1, TextureFormat.RGBA32, false);

			image_.filterMode = FilterMode.Point;
			image_.wrapMode = TextureWrapMode.Clamp;

            image_.LoadImage(data);

			return new Image () { 
				image_ = image_, 
				witdh_ = image_.width, 
				height_ = image_.height
			};
		}

		public void dispose ()
		{
            // unuse returns early when the texture is already null, so calling dispose more than
            // once is harmless.
            unuse();
            this.witdh_ = 0;
			this.height_ = 0;
		}

		public int getWidth ()
		{
			return witdh_;
		}

		public int getHeight ()
		{
			return height_;
		}
        
        public void setName(string name)
        {
            this.name_ = name;
        }

        public string getName()
        {
            return this.name_;
        }

		public Graphics getGraphics ()
		{
			// Each call creates a separate GameObject named "Graphics" that this Image does not
			// track.
			GameObject graphics_ = new GameObject ("Graphics");

			return graphics_.AddComponent<Graphics> ();
		}

        public void unuse()
        {
            if (this.image_ == null)
            {
                return;
            }

            GameObject.Destroy(this.image_);
            this.image_ = null;
        }
    }

    public class MediaImageImpl : MediaImage, MediaResource
    {
        private InputStream input_;
        private byte[] data_;

        public MediaImageImpl()
        {
        }

        public MediaImageImpl(InputStream input)
        {
            this.input_ = input;
        }

        public MediaImageImpl(byte[] data)
        {
            this.data_ = data;
        }

        public void use()
        {
        }

        public void unuse()
        {
        }

        public Image getImage()
        {
            // A stream source takes precedence over a byte array. Each call decodes a new Image
            // with its own texture, which the caller must dispose.
            if (this.input_ != null)
            {
                return Image.load(this.input_);
            }
            else if (this.data_ != null)
            {
                return Image.load(this.data_);
            }

            return null;

        }
    }

    class MediaManager
    {
        public MediaManager()
        {
        }

        public static MediaImage getImage(string location)
        {
            return new MediaImageImpl();
        }

        public static MediaImage getImage(InputStream input)
        {
            return new MediaImageImpl(input);
        }

        public static MediaImage getImage(byte[] data)
        {
            return new MediaImageImpl(data);
        }

        public static MediaSound getSound(string location)
        {
            return new SoundMP3(location);
        }

        public static MediaSound getSound(InputStream input)
        {
            return new SoundMP3();
        }
    }

	public class SoundMP3 : MediaResource, MediaSound
	{
		private UnityEngine.AudioClip audio_;

		public SoundMP3 ()
		{
		}

        public SoundMP3(string file)
        {
            // For example, "bgm.mp3" becomes "Sounds/bgm". Resources.Load returns null when no
            // clip exists at that path.
            audio_ = Resources.Load<AudioClip>("Sounds/" + file.Replace(".mp3", string.Empty).Trim());
        }

		public void use ()
		{
		}

		public void unuse ()
		{
		}

        public object getSound()
        {
            return this.audio_;
        }
	}
}
