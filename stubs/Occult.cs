// Stand-in for Occult.exe, the main program that the updater starts when it is done; it can't be had here.
class Occult {
    static void Main() {
        System.Console.WriteLine("Occult.exe stand-in started");
    }
}
