# Stand-in helper of the LanvenexRad installation's Python.NET scripts (001 and 004): each script function
# appends one line to <root>/calls.log (and prints it): module, function and the arguments it received,
# a document shown by its title and a view by its name. <root> is the installation folder the script sits in
# (<root>\bin\pycfiles\<folder>\<module>.py).
import os


def show(arg):
    if arg is None:
        return "None"
    if hasattr(arg, "Title"):
        return arg.Title
    if hasattr(arg, "Document"):
        return arg.Document.Title
    if hasattr(arg, "Name"):
        return arg.Name
    return str(arg)


def log(script_file, function, *args):
    root = script_file.split("\\bin\\pycfiles\\")[0]
    module = os.path.splitext(os.path.basename(script_file))[0]
    line = "%s.%s(%s)" % (module, function, ", ".join(show(a) for a in args))
    print(line)
    with open(os.path.join(root, "calls.log"), "a") as f:
        f.write(line + "\n")


_picks = [0]


def next_pick():
    """A click on a surface: the next name in LANVENEX_PICKS (';'-separated), then "" (Esc); then the picks start over."""
    # read through .NET: os.environ is a copy taken when Python.NET started
    from System import Environment
    names = [n for n in (Environment.GetEnvironmentVariable("LANVENEX_PICKS") or "").split(";") if n]
    if _picks[0] < len(names):
        _picks[0] += 1
        return names[_picks[0] - 1]
    _picks[0] = 0
    return ""
