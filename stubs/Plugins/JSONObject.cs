// Stand-in (remplaçant) de l'asset JSONObject pour exécuter les scripts hors de Unity :
// seuls les membres appelés par src/ (savePHP). Print écrit du vrai JSON.
// Comme dans l'asset : Add fait d'un objet un tableau (ses éléments), AddField fait d'un tableau un objet
// (ses champs), Clear le remet à vide (type NULL, imprimé "null").
using System.Collections.Generic;
using System.Globalization;
using System.Text;

public class JSONObject {
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	Type type = Type.NULL;
	List<JSONObject> list = new List<JSONObject>();	// Éléments (tableau) ou valeurs des champs (objet).
	List<string> keys = new List<string>();	// Noms des champs (objet).
	string str;
	long i;
	bool b;

	public JSONObject(Type t) {
		type = t;
	}

	// Nombre d'éléments ou de champs.
	public int Count {
		get { return list.Count; }
	}

	// Ajoute un élément : l'objet devient un tableau.
	public void Add(JSONObject obj) {
		type = Type.ARRAY;
		list.Add(obj);
	}

	public void AddField(string nom, int valeur) {
		JSONObject nombre = new JSONObject(Type.NUMBER);
		nombre.i = valeur;
		ajouterChamp(nom, nombre);
	}

	public void AddField(string nom, string valeur) {
		JSONObject texte = new JSONObject(Type.STRING);
		texte.str = valeur;
		ajouterChamp(nom, texte);
	}

	public void AddField(string nom, bool valeur) {
		JSONObject booleen = new JSONObject(Type.BOOL);
		booleen.b = valeur;
		ajouterChamp(nom, booleen);
	}

	// Ajoute un champ : un tableau devient un objet, ses éléments déjà présents prennent leur indice pour nom.
	void ajouterChamp(string nom, JSONObject obj) {
		if (type != Type.OBJECT) {
			keys.Clear();
			for (int k = 0; k < list.Count; k++) {
				keys.Add(k.ToString());
			}
			type = Type.OBJECT;
		}
		keys.Add(nom);
		list.Add(obj);
	}

	public void Clear() {
		type = Type.NULL;
		list.Clear();
		keys.Clear();
		str = null;
		i = 0;
		b = false;
	}

	// Texte JSON compact (l'indentation demandée par pretty n'est pas reprise).
	public string Print(bool pretty = false) {
		StringBuilder sb = new StringBuilder();
		ecrire(sb);
		return sb.ToString();
	}

	void ecrire(StringBuilder sb) {
		switch (type) {
			case Type.NULL: sb.Append("null"); break;
			case Type.NUMBER: sb.Append(i.ToString(CultureInfo.InvariantCulture)); break;
			case Type.BOOL: sb.Append(b ? "true" : "false"); break;
			case Type.STRING: ecrireTexte(sb, str); break;
			case Type.ARRAY:
				sb.Append('[');
				for (int k = 0; k < list.Count; k++) {
					if (k > 0) sb.Append(',');
					list[k].ecrire(sb);
				}
				sb.Append(']');
				break;
			case Type.OBJECT:
				sb.Append('{');
				for (int k = 0; k < list.Count; k++) {
					if (k > 0) sb.Append(',');
					ecrireTexte(sb, keys[k]);
					sb.Append(':');
					list[k].ecrire(sb);
				}
				sb.Append('}');
				break;
		}
	}

	static void ecrireTexte(StringBuilder sb, string texte) {
		sb.Append('"');
		foreach (char c in texte ?? string.Empty) {
			switch (c) {
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				default:
					if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
					else sb.Append(c);
					break;
			}
		}
		sb.Append('"');
	}
}
