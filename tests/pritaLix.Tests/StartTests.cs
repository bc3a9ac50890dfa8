/*
 * Checks the state the shared program reaches after its fixture starts it, and that text lookups
 * follow the selected language.
 */
using Xunit;

namespace pritaLix.Tests
{
    [Collection("program")]
    public class StartTests
    {
        private readonly ProgramFixture fixture;

        public StartTests(ProgramFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void TheProgramLoadsAndHandsOverToTheFlowProcessor()
        {
            Assert.True(ProgramFixture.Get<bool>(fixture.Midlet, "mInitialized"));
            // Once loading is done, the midlet's current flow processor must be the game's own
            // one.
            Assert.Same(fixture.Midlet.mGameFlowProcessor, ProgramFixture.Get<FlowProcessor>(fixture.Midlet, "mCurrentFlowProcessor"));
            Assert.Equal(MenuIDs_Fields.STATE_GAME_MENUS, fixture.State);
        }

        [Fact]
        public void TextsComeInTheSelectedLanguage()
        {
            try
            {
                // Language 0 gives the English text for id 320 and language 1 the French one; the
                // finally block puts 0 back so later tests see English.
                Toolkit.SelectedLanguage = 0;
                Assert.Equal("Play", Toolkit.getText(320));
                Toolkit.SelectedLanguage = 1;
                Assert.Equal("Jouer", Toolkit.getText(320));
                Assert.Equal("fr", Toolkit.getText(1));
            }
            finally
            {
                Toolkit.SelectedLanguage = 0;
            }
        }
    }
}
