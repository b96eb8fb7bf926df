// Stand-in for the vendor's licence server, which can't be had here; it always refuses.
// No key is made, no network call is sent, and no expiration date is handed out.

namespace RebarFactory.Stubs
{
    /// <summary>
    /// The licence check the licence-key dialog sends the serial code and key to.
    /// </summary>
    public static class LicenseServer
    {
        /// <summary>
        /// Answers whether the key is accepted for the serial code. Always false, with the reason
        /// in <paramref name="reason"/>.
        /// </summary>
        public static bool Check(string serialCode, string licenseKey, out string reason)
        {
            reason = "ライセンスサーバーに接続できないため、ライセンスキーを確認できません。";
            return false;
        }
    }
}
