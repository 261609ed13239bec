// Stand-in (remplaçant) de UnityEngine pour exécuter les scripts hors de Unity : les textures (pixels
// gardés en RVBA, ligne du bas d'abord comme dans Unity), ReadPixels, EncodeToPNG (StbImageWriteSharp),
// RenderTexture et Sprite.
using System;
using System.IO;

namespace UnityEngine {

	public enum TextureFormat {
		Alpha8 = 1,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	public class Texture : Object {

		internal int largeur;
		internal int hauteur;
		internal byte[] pixels;	// RVBA, 4 octets par pixel, ligne du bas d'abord.

		public virtual int width {
			get { return largeur; }
		}

		public virtual int height {
			get { return hauteur; }
		}

		internal void Creer(int l, int h) {
			largeur = l;
			hauteur = h;
			pixels = new byte[l * h * 4];
		}

		internal void Remplir(Color couleur) {
			Color32 c = couleur;
			for (int i = 0; i < pixels.Length; i += 4) {
				pixels[i] = c.r;
				pixels[i + 1] = c.g;
				pixels[i + 2] = c.b;
				pixels[i + 3] = c.a;
			}
		}
	}

	public class RenderTexture : Texture {

		// La cible que ReadPixels lit.
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth) {
			Creer(width, height);
		}
	}

	public class Texture2D : Texture {

		private TextureFormat format;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) {
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			this.format = format;
			Creer(width, height);
		}

		// Copie la zone source de RenderTexture.active à la place (destX, destY).
		public void ReadPixels(Rect source, int destX, int destY) {
			RenderTexture rt = RenderTexture.active;
			// With no active RenderTexture this stub logs an error and copies nothing, whereas
			// Unity reads from the screen.
			if (rt == null) {
				Debug.LogError("ReadPixels : aucune RenderTexture active.");
				return;
			}
			for (int y = 0; y < (int)source.height; y++) {
				for (int x = 0; x < (int)source.width; x++) {
					int sx = (int)source.x + x;
					int sy = (int)source.y + y;
					int dx = destX + x;
					int dy = destY + y;
					if (sx < rt.largeur && sy < rt.hauteur && dx < largeur && dy < hauteur) {
						Array.Copy(rt.pixels, (sy * rt.largeur + sx) * 4, pixels, (dy * largeur + dx) * 4, 4);
					}
				}
			}
		}

		/// <summary>
		/// Empty here because reads use the pixel array directly, whereas in Unity Apply uploads
		/// pixel changes to the GPU.
		/// </summary>
		public void Apply() {
		}

		// Un vrai PNG (RVB pour RGB24, RVBA sinon), ligne du haut d'abord.
		public byte[] EncodeToPNG() {
			int composantes = format == TextureFormat.RGB24 ? 3 : 4;
			byte[] donnees = new byte[largeur * hauteur * composantes];
			for (int y = 0; y < hauteur; y++) {
				int ligneSource = hauteur - 1 - y;
				for (int x = 0; x < largeur; x++) {
					Array.Copy(pixels, (ligneSource * largeur + x) * 4, donnees, (y * largeur + x) * composantes, composantes);
				}
			}
			using (MemoryStream flux = new MemoryStream()) {
				new StbImageWriteSharp.ImageWriter().WritePng(donnees, largeur, hauteur,
					composantes == 3 ? StbImageWriteSharp.ColorComponents.RedGreenBlue : StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, flux);
				return flux.ToArray();
			}
		}

		// Décode une image (PNG, JPG…) avec StbImageSharp ; faux si les octets ne sont pas une image.
		public bool LoadImage(byte[] data) {
			StbImageSharp.ImageResult image;
			try {
				image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			} catch (Exception) {
				return false;
			}
			format = TextureFormat.RGBA32;
			Creer(image.Width, image.Height);
			for (int y = 0; y < hauteur; y++) {
				Array.Copy(image.Data, (hauteur - 1 - y) * largeur * 4, pixels, y * largeur * 4, largeur * 4);
			}
			return true;
		}
	}

	public class Sprite : Object {

		private Texture2D tex;
		private Rect zone;

		internal Sprite(string nomSprite) {
			nom = nomSprite;
		}

		public Texture2D texture {
			get { return tex; }
		}

		public Rect rect {
			get { return zone; }
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) {
			// Pivot and pixelsPerUnit are ignored in this stub, whereas Unity uses them for the
			// sprite's origin and world size.
			Sprite s = new Sprite(texture.name);
			s.tex = texture;
			s.zone = rect;
			return s;
		}
	}

	public struct Color32 {
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color32(Color c) {
			return new Color32(octet(c.r), octet(c.g), octet(c.b), octet(c.a));
		}

		public static implicit operator Color(Color32 c) {
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}

		private static byte octet(float f) {
			return (byte)Math.Round(Mathf.Clamp01(f) * 255f);
		}
	}
}
