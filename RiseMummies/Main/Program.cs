using QuareMex.ExceptionManager;
using RiseMummies.Main;

namespace RiseMummies.Main
{
#if WINDOWS || XBOX
	static class Program
	{
		/// <summary>
		/// Punto di ingresso principale per l'applicazione.
		/// </summary>
		static void Main(string[] args)
		{
            //questa è la classe che ho obbligatoriamente lasciato chiamare dal progetto QuareMexCommon
            new ExceptionGameRun<Game1>().Run();
        }
	}
#endif
}
