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
            Assert.Same(fixture.Midlet.mGameFlowProcessor, ProgramFixture.Get<FlowProcessor>(fixture.Midlet, "mCurrentFlowProcessor"));
            Assert.Equal(MenuIDs_Fields.STATE_GAME_MENUS, fixture.State);
        }
    }
}
