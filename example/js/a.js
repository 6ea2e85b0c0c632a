/* First example script: the crunchers drop this comment and the spaces below. */
function greet(name) {
    var message = "Hello, " + name + "!";
    return message;
}
