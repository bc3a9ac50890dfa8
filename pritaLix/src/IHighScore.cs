/*
 *  IHighScore.cs
 */

public interface IHighScore
{
		string HighScoreMenuItemLabel { get; }
		/// <summary>
		/// Takes one entry's score as an int array plus a name for table a_table, returning an int.
		/// </summary>
		int insertScore(int a_table, int[] a_score, string a_name);
		string PlayerName { get; }
		bool setState(int a_state);
		int logicUpdate(int a_deltaTime);
		void doDraw(evdelix.javax.microedition.lcdui.Graphics a_graphics);
		void keyEventOccurred(int a_keyCode, int a_eventType);
		void pointerEventOccurred(int a_x, int a_y, int a_eventType); 

		/// <summary>
		/// Reads a stored entry back as an int array.
		/// </summary>
		int[] getScore(int table, int position);
		void clearScores();
		void initMenus();
}
