// Second example script, joined after a.js when combined.
var answer = greet( "world" );
