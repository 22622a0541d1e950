using System;

// signature of delegates to be called
public delegate void TimerElapsed( object source, EventArgs e );
public delegate void TimerElapsedEx( object source, int param1 );
