/*
 * Runs several player commands with the console sent to a string, then checks what was printed.
 * The scene 7 tree comes first, with its position. Filling orbitals with 12 electrons adds six
 * indented clone lines. The last three lines are the exception from gate 6, printed as one line so
 * the run goes on, and one line for each unknown command.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class PlayerTests : SceneTest {

	[Fact]
	public void PrintShowsTheTreeAndScriptErrorsAndUnknownCommandsTakeOneLine () {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			Run("press Root.SetActive 7", "type Electrons 12", "press Orbitals.FillShell", "frames 2", "print Scene 7", "press Bloch.ChangeGate 6", "jump", "print Nowhere");
		} finally {
			Console.SetOut(console);
		}
		string[] lines = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
		Assert.StartsWith("Scene 7 pos (0.00, 0.00, 0.00)", lines[0]);
		Assert.Equal(6, lines.Count(line => line.StartsWith("    ") && line.Contains("(Clone)")));
		Assert.Equal(new[] {"IndexOutOfRangeException: Index was outside the bounds of the array.", "unknown command or name: jump", "unknown command or name: print Nowhere"}, lines.Skip(lines.Length - 3));
	}
}
