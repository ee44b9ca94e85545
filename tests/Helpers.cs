/*
 * Shared test setup: it loads the 大储罐顶.vdml template from the Data folder under the startup path,
 * and adds entities to a document before drawing them. It also collects an entity's texts, finds
 * and clicks controls by name, and answers modal dialogs from a timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using 自定义实体;

namespace 大储出图.Tests
{
    static class Helpers
    {
        public static string DataPath(string name)
        {
            // Joined with backslashes, so the path is Windows-style and relative to
            // Application.StartupPath.
            return Application.StartupPath + @"\Data\" + name;
        }

        /// <summary>A document with the template's layers and text styles.</summary>
        public static vdDocument DocWithLayers()
        {
            vdDocument doc = new vdDocument();
            doc.Open(DataPath("大储罐顶.vdml"));
            // Clears only the active layout's entities, keeping the layers and text styles the
            // template brought.
            doc.ActionLayout.Entities.Clear();
            return doc;
        }

        /// <summary>Adds the entity to the document and draws it.</summary>
        public static T Drawn<T>(T entity, vdDocument doc) where T : BaseClass
        {
            // The entity is added before Update, because an entity updated outside a document
            // draws nothing, as the panels test shows.
            doc.ActionLayout.Entities.AddItem(entity);
            entity.Update();
            return entity;
        }

        public static List<string> Texts(BaseClass entity)
        {
            // Plain texts come first, then dimension texts, so lookups and counts cover both
            // kinds.
            return entity.Figures.OfType<vdText>().Select(t => t.TextString)
                .Concat(entity.Figures.OfType<vdDimension>().Select(d => d.dimText)).ToList();
        }

        public static Form FormWithDrawing()
        {
            Form form = new Form();
            form.Controls.Add(new VectorDrawBaseControl());
            return form;
        }

        /// <summary>
        /// Answers the modal forms that open next, one step each, in order: each step gets the
        /// newest modal form when it shows.
        /// </summary>
        public static void AnswerDialogs(params Action<Form>[] steps)
        {
            // The timer must start before the code that shows the dialogs, since ShowDialog blocks
            // the caller. Its ticks still run inside the dialog's message loop.
            Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
            HashSet<Form> answered = new HashSet<Form>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // Picks the newest modal, visible form not yet answered, so a dialog that stays
                // open after its step can't take the next step too.
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !answered.Contains(f));
                if (modal == null)
                    return;
                answered.Add(modal);
                queue.Dequeue()(modal);
                // Once every step has run the timer stops and is disposed, leaving later dialogs
                // alone.
                if (queue.Count == 0)
                {
                    timer.Stop();
                    timer.Dispose();
                }
            };
            timer.Start();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants and takes the first match; if no control has that name, the
            // [0] index throws.
            return (T)parent.Controls.Find(name, true)[0];
        }

        public static void Click(Control parent, string name)
        {
            Find<Button>(parent, name).PerformClick();
        }
    }
}
