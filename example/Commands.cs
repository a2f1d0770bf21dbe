// The player's input, as typed commands: taps and presses (send), what physics would report
// (touch, leave, move), time passing (wait), keys and debug buttons (key, gui), and a look at the
// screen (show).
using System;
using System.Globalization;
using UnityEngine;

public static class Commands
{
    // Runs one command line; false when the session should end.
    public static bool Execute(string line)
    {
        // Splitting on single spaces with RemoveEmptyEntries turns runs of spaces into one
        // separator, so "send  Menu   Show" still gives three words.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are comments and keep the session going.
        if (w.Length == 0 || w[0].StartsWith("#"))
            return true;
        // Each case has a guard on its word count; a known command with the wrong count falls out
        // of the switch and is reported as unknown.
        switch (w[0])
        {
            case "send" when w.Length >= 3:
                // The words after the method name are rejoined with single spaces into one string
                // argument, or null when there are none. For example, "send Menu SetText Hello
                // world" sends SetText with "Hello world". When Find returns null, it has already
                // printed why, and ?. skips the send.
                Find(w[1])?.SendMessage(w[2], w.Length > 3 ? string.Join(" ", w, 3, w.Length - 3) : null);
                return true;
            case "touch" when w.Length == 2:
                Contact(w[1], true);
                return true;
            case "leave" when w.Length == 2:
                Contact(w[1], false);
                return true;
            // Four words are name x y; six words also give vx vy for the velocity.
            case "move" when w.Length == 4 || w.Length == 6:
                Move(Find(w[1]), w);
                return true;
            case "wait" when w.Length == 2:
                // A return of false ends the session if something set Host.quit while time
                // advanced.
                Host.Advance(Number(w[1]));
                return !Host.quit;
            case "key" when w.Length == 2:
                // The name must match a KeyCode member exactly, as in "key Escape"; Enum.Parse
                // throws on any other name. One frame is then advanced so the press is seen.
                Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
                Host.Advance(Host.FrameTime);
                return !Host.quit;
            case "gui" when w.Length >= 2:
                // Rejoining the rest lets button labels contain spaces.
                Host.PressButton(string.Join(" ", w, 1, w.Length - 1));
                Host.Advance(Host.FrameTime);
                return !Host.quit;
            // With no name, every root is printed. With a name, only that object's subtree is
            // printed, and any further words are ignored.
            case "show":
                if (w.Length == 1)
                    foreach (Transform root in Host.Roots)
                        Show(root, 0);
                else if (Find(w[1]) is GameObject shown)
                    Show(shown.transform, 0);
                return true;
            case "quit":
                return false;
        }
        // Reached both for unknown words and for known commands whose word count fails their
        // guard.
        Console.WriteLine("unknown command: " + line.Trim());
        return true;
    }

    /// <summary>
    /// InvariantCulture makes "1.5" parse the same on every machine; text that is not a number
    /// throws.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static GameObject Find(string name)
    {
        // GameObject.Find only returns active objects, hence the wording of the message.
        GameObject go = GameObject.Find(name);
        if (go == null)
            Console.WriteLine("no active object " + name);
        return go;
    }

    // The ball in play meets the object: triggers when either side is one, else a collision.
    static void Contact(string name, bool enter)
    {
        // Find runs before the ball check, so a missing object is reported even when there is no
        // ball.
        GameObject ball = GlobalData.instance.ball;
        GameObject other = Find(name);
        if (ball == null || !ball.activeInHierarchy)
        {
            Console.WriteLine("no ball in play");
            return;
        }
        if (other == null)
            return;
        Collider2D ballCollider = ball.GetComponent<Collider2D>(), otherCollider = other.GetComponent<Collider2D>();
        // Only entering checks for a disabled collider; leaving sends its messages regardless.
        if (enter && otherCollider != null && !otherCollider.enabled)
            Console.WriteLine("no contact: the collider of " + name + " is off");
        else if (!enter)
        {
            // Leaving always sends trigger exits, and no OnCollisionExit2D is sent. Each side
            // receives the other's collider, which is null when the object has none.
            ball.SendMessage("OnTriggerExit2D", otherCollider, SendMessageOptions.DontRequireReceiver);
            other.SendMessage("OnTriggerExit2D", ballCollider, SendMessageOptions.DontRequireReceiver);
        }
        else if (ballCollider.isTrigger || otherCollider != null && otherCollider.isTrigger)
        {
            ball.SendMessage("OnTriggerEnter2D", otherCollider, SendMessageOptions.DontRequireReceiver);
            other.SendMessage("OnTriggerEnter2D", ballCollider, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            // Each side gets a Collision2D built from the other object. DontRequireReceiver lets
            // objects without the handler ignore it.
            ball.SendMessage("OnCollisionEnter2D", new Collision2D(other), SendMessageOptions.DontRequireReceiver);
            other.SendMessage("OnCollisionEnter2D", new Collision2D(ball), SendMessageOptions.DontRequireReceiver);
        }
    }

    static void Move(GameObject go, string[] w)
    {
        if (go == null)
            return;
        // Sets the local position only and keeps the current z.
        go.transform.localPosition = new Vector3(Number(w[2]), Number(w[3]), go.transform.localPosition.z);
        if (w.Length == 6)
            go.GetComponent<Rigidbody2D>().velocity = new Vector2(Number(w[4]), Number(w[5]));
    }

    // One line an active object: its name and what it shows.
    static void Show(Transform t, int depth)
    {
        // Checks activeSelf, so an inactive object and its whole subtree are left out.
        if (!t.gameObject.activeSelf)
            return;
        // Indents two spaces per depth.
        string line = new string(' ', depth * 2) + t.name;
        Vector3 p = t.localPosition;
        // The position is left out at the origin. The "0.#" format keeps at most one decimal, so
        // (12.34, -5) prints as " at (12.3, -5)".
        if (p != Vector3.zero)
            line += string.Format(CultureInfo.InvariantCulture, " at ({0:0.#}, {1:0.#})", p.x, p.y);
        if (t.GetComponent<UILabel>() is UILabel label)
            line += " \"" + label.text + "\"";
        if (t.GetComponent<UISprite>() is UISprite sprite && sprite.spriteName != null)
            line += " sprite=" + sprite.spriteName;
        if (t.GetComponent<UIProgressBar>() is UIProgressBar bar)
            line += " value=" + bar.value.ToString("0.##", CultureInfo.InvariantCulture);
        if (t.GetComponent<Animator>() is Animator animator && animator.enabled && animator.state != null)
            line += " anim=" + animator.state;
        if (t.GetComponent<Animation>() is Animation animation && animation.enabled && animation.state != null)
            line += " anim=" + animation.state;
        // Scans every AudioManager source; Scene puts all of them on the AudioManager object, so
        // playing sounds show on that one line.
        foreach (AudioSource source in AudioManager.instance.audioSource)
            if (source.gameObject == t.gameObject && source.isPlaying)
                line += " playing=" + source.clip.name;
        Console.WriteLine(line);
        // Children are printed in order, one level deeper; inactive ones stop at the check above.
        foreach (Transform child in t)
            Show(child, depth + 1);
    }
}
