/*
 * Checks ConnectionProvider on fixed inputs: empty text in both directions and the scores of
 * digit-only passwords.
 */
using CytaTro.KeePass;
using Xunit;

namespace Security.Tests
{
    public class ConnectionProviderTests
    {
        [Fact]
        public void EncryptAndDecryptGiveAnEmptyTextForAnEmptyText()
        {
            Assert.Equal(string.Empty, ConnectionProvider.Encrypt(string.Empty, "secret"));
            Assert.Equal(string.Empty, ConnectionProvider.Decrypt(string.Empty, "secret"));
        }

        [Fact]
        public void ScoreOfANumberIsItsLengthWithTheLongTextBonusBeforeTheCap()
        {
            // At three digits the score is just the length, with no bonus added.
            Assert.Equal(3, ConnectionProvider.ScorePassword("123"));
            // 45 characters: 45 + 29 = 74 is returned before the cap of 63 is applied.
            Assert.Equal(74, ConnectionProvider.ScorePassword(new string('0', 42) + "123"));
        }
    }
}
