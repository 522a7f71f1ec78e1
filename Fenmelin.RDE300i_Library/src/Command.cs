/*
 * Pairs one firmware command code with its user-interface label.
 */
namespace Fenmelin.RDE300i_Library
{
    public class Command //hold command details
    {
        public FirmwareCommands Syntax { get; set; }
        public string UiField { get; set; }
    }
}
