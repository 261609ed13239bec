// Stand-in (remplaçant) de l'espace de noms CaptureAndSaveLib de l'asset CaptureAndSave, que grille.cs
// importe (using CaptureAndSaveLib;). src/ n'en appelle rien ; un espace de noms n'existe que s'il contient
// un type : voici celui de l'asset pour le format d'image.
namespace CaptureAndSaveLib {
	public enum ImageType { JPG, PNG }
}
