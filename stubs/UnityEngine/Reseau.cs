// Stand-in (remplaçant) de UnityEngine pour exécuter les scripts hors de Unity : WWW fait de vraies
// requêtes HTTP (GET, ou POST des données d'un WWWForm avec ses en-têtes) par un HttpClient partagé et
// lit les adresses file:/// ; WWWForm construit le vrai corps (url-encodé, ou multipart/form-data s'il
// porte un fichier) et ses en-têtes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine {

	public class WWW {

		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		private static int requetesEnCours = 0;

		internal static int enCours {
			get { return requetesEnCours; }
		}

		private volatile bool fini;
		private byte[] octets = new byte[0];
		private string erreur;
		private Texture2D tex;

		public string url { get; private set; }

		public WWW(string url) : this(url, null, (Hashtable)null) {
		}

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) {
		}

		public WWW(string url, byte[] postData, Hashtable headers) {
			this.url = url;
			if (url.StartsWith("file://")) {
				lireFichier(url.Substring("file://".Length));
				return;
			}
			HttpRequestMessage requete = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null) {
				requete.Content = new ByteArrayContent(postData);
			}
			if (headers != null) {
				foreach (DictionaryEntry entete in headers) {
					string nomEntete = entete.Key.ToString();
					string valeur = entete.Value.ToString();
					if (requete.Content != null && nomEntete.StartsWith("Content-", StringComparison.OrdinalIgnoreCase)) {
						requete.Content.Headers.Remove(nomEntete);
						requete.Content.Headers.TryAddWithoutValidation(nomEntete, valeur);
					} else {
						requete.Headers.TryAddWithoutValidation(nomEntete, valeur);
					}
				}
			}
			Interlocked.Increment(ref requetesEnCours);
			Task.Run(() => envoyer(requete));
		}

		private async Task envoyer(HttpRequestMessage requete) {
			try {
				using (HttpResponseMessage reponse = await client.SendAsync(requete)) {
					octets = await reponse.Content.ReadAsByteArrayAsync();
					if (!reponse.IsSuccessStatusCode) {
						erreur = (int)reponse.StatusCode + " " + reponse.ReasonPhrase;
					}
				}
			} catch (Exception e) {
				erreur = e.InnerException != null ? e.InnerException.Message : e.Message;
			} finally {
				Interlocked.Decrement(ref requetesEnCours);
				fini = true;
			}
		}

		// file:///chemin/absolu (autant de « / » que l'on veut devant le chemin).
		private void lireFichier(string reste) {
			string chemin = Path.DirectorySeparatorChar == '/' ? "/" + reste.TrimStart('/') : reste.TrimStart('/');
			try {
				octets = File.ReadAllBytes(Uri.UnescapeDataString(chemin));
			} catch (Exception) {
				erreur = "Couldn't open file " + chemin;
			}
			fini = true;
		}

		public bool isDone {
			get { return fini; }
		}

		// null quand la requête a réussi.
		public string error {
			get { return fini ? erreur : null; }
		}

		public byte[] bytes {
			get { return fini ? octets : new byte[0]; }
		}

		public string text {
			get { return fini ? Encoding.UTF8.GetString(octets) : string.Empty; }
		}

		// L'image reçue, décodée (null si ce n'est pas une image).
		public Texture2D texture {
			get {
				if (tex == null && fini) {
					Texture2D t = new Texture2D(2, 2);
					if (t.LoadImage(octets)) {
						tex = t;
					}
				}
				return tex;
			}
		}
	}

	public class WWWForm {

		private List<string> noms = new List<string>();
		private List<byte[]> valeurs = new List<byte[]>();
		private List<string> fichiers = new List<string>();	// null pour un champ texte.
		private List<string> types = new List<string>();
		private bool avecFichier = false;
		private readonly string frontiere = "----UnityStandInBoundary" + Guid.NewGuid().ToString("N");

		public void AddField(string fieldName, string value) {
			ajouter(fieldName, Encoding.UTF8.GetBytes(value ?? string.Empty), null, "text/plain; charset=\"utf-8\"");
		}

		public void AddField(string fieldName, int i) {
			AddField(fieldName, i.ToString());
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) {
			avecFichier = true;
			ajouter(fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream");
		}

		private void ajouter(string nomChamp, byte[] valeur, string fichier, string type) {
			noms.Add(nomChamp);
			valeurs.Add(valeur);
			fichiers.Add(fichier);
			types.Add(type);
		}

		// Content-Type selon le corps (un nouveau tableau à chaque lecture, comme dans Unity 4).
		public Hashtable headers {
			get {
				Hashtable entetes = new Hashtable();
				entetes["Content-Type"] = avecFichier ? "multipart/form-data; boundary=" + frontiere : "application/x-www-form-urlencoded";
				return entetes;
			}
		}

		public byte[] data {
			get {
				MemoryStream corps = new MemoryStream();
				if (!avecFichier) {
					for (int i = 0; i < noms.Count; i++) {
						string paire = (i > 0 ? "&" : "") + WebUtility.UrlEncode(noms[i]) + "=" + WebUtility.UrlEncode(Encoding.UTF8.GetString(valeurs[i]));
						ecrire(corps, paire);
					}
					return corps.ToArray();
				}
				for (int i = 0; i < noms.Count; i++) {
					ecrire(corps, "--" + frontiere + "\r\n");
					ecrire(corps, "Content-Type: " + types[i] + "\r\n");
					ecrire(corps, "Content-Disposition: form-data; name=\"" + noms[i] + "\"" + (fichiers[i] != null ? "; filename=\"" + fichiers[i] + "\"" : "") + "\r\n\r\n");
					corps.Write(valeurs[i], 0, valeurs[i].Length);
					ecrire(corps, "\r\n");
				}
				ecrire(corps, "--" + frontiere + "--\r\n");
				return corps.ToArray();
			}
		}

		private static void ecrire(MemoryStream flux, string texte) {
			byte[] o = Encoding.UTF8.GetBytes(texte);
			flux.Write(o, 0, o.Length);
		}
	}
}
