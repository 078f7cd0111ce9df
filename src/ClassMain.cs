namespace pdf
{
    /// <summary>
    /// The program's shared state, read by both of Form1's handlers.
    /// </summary>
    public class ClassMain
    {
        // The edition (licence) check. It stays false in the program, so every translation shows
        // the edition notice.
        public static bool isVersion = false;
        // The caption of the message boxes.
        public static string myName = "翻译插件";
        // The sign-in state, refreshed by Form1.isLogin().
        public static bool isLogin = false;
        // The engine state, 1 to 8, that 翻译 reads to pick the engine. Any other value becomes 4.
        public static int isjiekounum = 0;
        // The paid points balance: 0 until paid.
        public static int jifenNum = 0;
    }
}
