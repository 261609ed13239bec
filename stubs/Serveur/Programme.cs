// Lance le remplaçant du serveur PHP : dotnet run --project stubs/Serveur -- PORT (0 : un port libre).
using System;
using System.Threading;

class Programme {
	static void Main(string[] args) {
		Serveur serveur = new Serveur();
		string adresse = serveur.Demarrer(args.Length > 0 ? int.Parse(args[0]) : 0);
		Console.WriteLine("Serveur à l'écoute : " + adresse);
		Thread.Sleep(Timeout.Infinite);
	}
}
