using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using System.Xml.Serialization;
using BRASAREX.WelmeRen.Common;
using Ninject;
using NLog;
using Application = System.Windows.Application;

namespace BRASAREX.WelmeRen.Core
{
    /// <summary>
    /// Cette classe gère le clavier. Elle réagit aux touches qui sont pressées et appelle les
    /// <see cref="IShellCommand"/> adéquates.
    /// Les raccourcis sont soit une touche simple, soit deux touches pressées rapidement l'une après l'autre.
    /// </summary>
    public class KeyboardShortcutService : IKeyboardShortcutService, IXmlSerializable
    {
        #region Singleton

        /// <summary>
        /// Created on first read of Default, and the constructor queries the IoC container, so the
        /// container must be configured before this is first read.
        /// </summary>
        private static KeyboardShortcutService _default;
        public static KeyboardShortcutService Default => _default ?? (_default = new KeyboardShortcutService());

        #endregion

        public const string XmlNode = "shortcuts";
        public const string UserShortcutListXmlNode = "userShortcuts";
        public const string CommandListXmlNode = "shellCommands";

        #region Constructor

        private KeyboardShortcutService()
        {
            PopulateShellCommands();
        }

        #endregion


        #region Commands & Shortcuts Collections, Default shortcuts

        /// <summary>
        /// Liste de tous les raccourcis de commande, regroupés par commande.
        /// </summary>
        private readonly Dictionary<Guid, Dictionary<Guid, KeyboardShortcutInfo>> _commandShortcuts =
          new Dictionary<Guid, Dictionary<Guid, KeyboardShortcutInfo>>();

        private readonly Dictionary<Guid, ShellCommandInfo> _shellCommands = new Dictionary<Guid, ShellCommandInfo>();

        /// <summary>
        /// Drops every shortcut as well as every command. Refresh below only restores the command
        /// list, so shortcuts must be added again afterwards.
        /// </summary>
        public void Clear()
        {
            _shellCommands.Clear();
            _commandShortcuts.Clear();
            UnregisterLastKeyDown();

            Refresh();
        }

        public void Refresh()
        {
            PopulateShellCommands();
        }

        /// <summary>
        /// Récupère toutes les instances de ShellCommands (directement depuis l'IoC), et les ajoute à la liste <see cref="_shellCommands"/>
        /// </summary>
        public void PopulateShellCommands()
        {
            // Rebuilding resets HasDefaultShortcuts to true for every command, because new
            // ShellCommandInfo instances start that way. User choices read earlier are lost until
            // ReadXml runs again.
            _shellCommands.Clear();

            var all = Common.IoC.Default.GetAll<IShellCommand>().ToList();
            foreach (var command in all)
            {
                // If several commands share an Id, only the first one returned by the container is
                // kept.
                if (!_shellCommands.ContainsKey(command.Id))
                {
                    _shellCommands.Add(command.Id, new ShellCommandInfo
                    {
                        ShellCommandId = command.Id
                    });
                }
            }
        }

        #endregion


        #region Capture keyboard

        public Key? CurrentKeyPressed { get; set; }

        /// <summary>
        /// Traite la touche 'key' pressée :
        /// - vérifie si elle peut intervenir dans un raccourci clavier (validité)
        /// - vérifie si elle et la touche précédente ne constituent pas un raccourci
        /// - sinon tente le raccourci à une touche et mémorise la touche actuelle comme nouvelle première touche,
        ///   au cas où la touche suivante forme un raccourci avec elle
        /// </summary>
        /// <param name="key">touche pressée</param>
        /// <returns>true si la touche a intervenu dans un raccourci</returns>
        public bool ProcessKey(Key key)
        {
            // An invalid key returns early without touching the stored first key or its time. A
            // pair is still timed from the first key.
            if (!KeyboardShortcut.KeyIsValidForShortcutLetter(key))
            {
                // On ne garde que les touches valides
                return false;
            }

            // Before any key is stored, _lastKeyDownDateTime is DateTime.MinValue, so the interval
            // is huge and only the single-key branch can run.
            double interval = (DateTime.Now - _lastKeyDownDateTime).TotalMilliseconds;

            bool keyHasBeenProcessed = false;

            // Si la touche est arrivée très rapidement après la touche précédente, elle peut constituer un raccourci avec celle-ci
            if (interval < KeyboardShortcut.CommandLetterMaxTimeDelta && _lastKeyDown != null)
            {
                // Modifiers are read when the second key is pressed, not when the first one was.
                keyHasBeenProcessed = TryToExecuteShortcut(new KeyboardShortcut
                {
                    FirstKey = _lastKeyDown.Value,
                    SecondKey = key,
                    HasAltModifier = Keyboard.Modifiers.HasFlag(ModifierKeys.Alt),
                    HasControlModifier = Keyboard.Modifiers.HasFlag(ModifierKeys.Control),
                    HasShiftModifier = Keyboard.Modifiers.HasFlag(ModifierKeys.Shift)
                });

                // Example: A then B within the delay. Pair (A,B) is tried first. If it matches, A
                // is forgotten. Otherwise B is tried alone and becomes the new first key, so B
                // then C can still form a pair.
                if (keyHasBeenProcessed)
                {
                    // comme l'appui constituait un raccourci clavier, on ne décompte pas cet appui comme une "première touche" d'un éventuel futur raccourci
                    UnregisterLastKeyDown();
                }
                else
                {
                    // Le raccourci formé avec la touche précédente n'existe pas, on n'a pas traité ce appui
                    
                    keyHasBeenProcessed = TryToExecuteShortcut(new KeyboardShortcut
                    {
                        FirstKey = key,
                        HasAltModifier = Keyboard.Modifiers.HasFlag(ModifierKeys.Alt),
                        HasControlModifier = Keyboard.Modifiers.HasFlag(ModifierKeys.Control),
                        HasShiftModifier = Keyboard.Modifiers.HasFlag(ModifierKeys.Shift)
                    });
                    
                    // on mémorise cet appui comme la première touche d'un éventuel futur raccourci
                    RegisterLastKeyDown(key);
                }
            }

            else
            {
                // The key is stored even when it triggered a single-key shortcut, so the next key
                // can still pair with it.
                keyHasBeenProcessed = TryToExecuteShortcut(new KeyboardShortcut
                {
                    FirstKey = key,
                    HasAltModifier = Keyboard.Modifiers.HasFlag(ModifierKeys.Alt),
                    HasControlModifier = Keyboard.Modifiers.HasFlag(ModifierKeys.Control),
                    HasShiftModifier = Keyboard.Modifiers.HasFlag(ModifierKeys.Shift)
                });

                // on mémorise cet appui comme la première touche d'un futur raccourci
                RegisterLastKeyDown(key);
            }

            return keyHasBeenProcessed;
        }

        /// <summary>
        /// Dans le cas d'un raccourci possible à deux touches, mémorise la première touche, l'heure de l'appui pour la seconde touche
        /// </summary>
        /// <param name="key">première touche pressée</param>
        private void RegisterLastKeyDown(Key key)
        {
            _lastKeyDown = key;
            _lastKeyDownDateTime = DateTime.Now;
        }

        /// <summary>
        /// Oublie la première touche, dans le cas d'un raccourci possible à deux touches
        /// </summary>
        private void UnregisterLastKeyDown()
        {
            _lastKeyDown = null;
        }

        #endregion


        #region Manage shortcuts

        /// <summary>
        /// Permet de récupérer tous les raccourcis d'action, qu'ils soient utilisateurs ou par défaut.
        /// </summary>
        private IList<KeyboardShortcut> AllReadyToExecuteShortcuts()
        {
            var shortcuts = new List<KeyboardShortcut>();

            // Only one set is active per command: its defaults when HasDefaultShortcuts is true,
            // otherwise its user shortcuts. A command switched to user shortcuts but with none
            // defined has no active shortcut.
            foreach (var shellCommand in _shellCommands.Values)
            {
                if (_commandShortcuts.ContainsKey(shellCommand.ShellCommandId))
                {
                    var commandShortcutsDictionary = _commandShortcuts[shellCommand.ShellCommandId];
                    if (shellCommand.HasDefaultShortcuts)
                    {
                        shortcuts.AddRange(commandShortcutsDictionary.Values
                          .Where(s => s.IsDefaultShortcut)
                          .Select(s => s.Shortcut));
                    }
                    else
                    {
                        shortcuts.AddRange(commandShortcutsDictionary.Values
                          .Where(s => !s.IsDefaultShortcut)
                          .Select(s => s.Shortcut));
                    }
                }
            }

            return shortcuts;
        }
        #endregion


        #region Execute shortcuts

        private System.Nullable<Key> _lastKeyDown;
        private DateTime _lastKeyDownDateTime;


        /// <summary>
        /// Permet d'appeler la commande correspondant à un raccourci pressé.
        /// Si la command a plusieurs raccourcis, elle est appelée avec le raccourci correspondant.
        /// </summary>
        /// <param name="shortcutToProbe"></param>
        /// <remarks>Soit raccourci clavier à deux touches, soit raccourci simple comme F2</remarks>
        private bool TryToExecuteShortcut(KeyboardShortcut shortcutToProbe)
        {
            bool shortcutHasBeenRecognized = false;

            var allReadyToExecuteShortcuts = AllReadyToExecuteShortcuts();
            // The loop does not stop at the first match. Every active shortcut equal to the probe
            // runs its command, so duplicates across commands all execute.
            foreach (var shortcut in allReadyToExecuteShortcuts)
            {
                if (shortcut.Equals(shortcutToProbe))
                {
                    // Always found, because the list is built only from commands in
                    // _shellCommands.
                    var shellCommandInfo = _shellCommands[shortcut.ShellCommandId];
                    // A match whose command cannot execute is not counted, so the method can
                    // return false even though the keys matched.
                    if (shellCommandInfo.ShellCommand.CanExecute(null))
                    {
                        shellCommandInfo.ShellCommand.Execute(null);
                        RaiseShellCommandExecuted(shellCommandInfo.ShellCommand, shortcut);
                        shortcutHasBeenRecognized = true;
                    }
                }
            }

            return shortcutHasBeenRecognized;
        }

        /// <summary>
        /// Évènement levé quand un raccourci est joué
        /// </summary>
        public event EventHandler<ShellCommandShortcutExecutedArgs> ShellCommandExecuted;

        private void RaiseShellCommandExecuted(IShellCommand shellCommand, KeyboardShortcut shortcut)
        {
            ShellCommandExecuted?.Invoke(this, new ShellCommandShortcutExecutedArgs(shellCommand, shortcut));
        }

        #endregion


        #region Manage commands & shortcuts

        /// <summary>
        /// Retourne les raccourcis de la commande demandée. Soit les raccourcis personnalisés, soit les raccourcis par défaut
        /// </summary>
        /// <param name="shellCommandId"></param>
        /// <returns></returns>
        public IEnumerable<KeyboardShortcut> CommandShortcuts(Guid shellCommandId)
        {
            var result = new List<KeyboardShortcut>();
             
            // Unknown commands and commands with no shortcuts both give an empty list.
            if (!_shellCommands.ContainsKey(shellCommandId))
            {
                return result;
            }

            var shellCommandInfo = _shellCommands[shellCommandId];

            if (!_commandShortcuts.ContainsKey(shellCommandId))
            {
                return result;
            }

            return _commandShortcuts[shellCommandId].Values
              .Where(s => s.IsDefaultShortcut == shellCommandInfo.HasDefaultShortcuts)
              .Select(s => s.Shortcut)
              .ToList();
        }

        public void SetCommandHasDefaultShortcuts(Guid shellCommandId, bool hasDefaultShortcuts)
        {
            // Unknown ids are ignored, so preferences read for commands no longer registered are
            // dropped.
            if (!_shellCommands.ContainsKey(shellCommandId))
            {
                return;
            }

            var info = _shellCommands[shellCommandId];
            info.HasDefaultShortcuts = hasDefaultShortcuts;
        }

        public bool CommandHasDefaultShortcuts(Guid shellCommandId)
        {
            if (!_shellCommands.ContainsKey(shellCommandId))
            {
                // An unknown command is reported as using its defaults.
                return true;
            }

            var info = _shellCommands[shellCommandId];
            return info.HasDefaultShortcuts;
        }

        public void AddCommandShortcut(KeyboardShortcut shortcut, bool isDefaultShortcut = true)
        {
            if (shortcut == null)
            {
                throw new ArgumentNullException("shortcut");
            }
            
            if (!_commandShortcuts.ContainsKey(shortcut.ShellCommandId))
            {
                _commandShortcuts.Add(shortcut.ShellCommandId, new Dictionary<Guid, KeyboardShortcutInfo>());
            }

            var shortcutsForCommand = _commandShortcuts[shortcut.ShellCommandId];
            KeyboardShortcutInfo shortcutInfoToSave = new KeyboardShortcutInfo(shortcut)
            {
                IsDefaultShortcut = isDefaultShortcut
            };
            // The same shortcut Id replaces the stored entry, which can also switch it between
            // default and user.
            if (!shortcutsForCommand.ContainsKey(shortcut.Id))
            {
                shortcutsForCommand.Add(shortcut.Id, shortcutInfoToSave);
            }
            else
            {
                shortcutsForCommand[shortcut.Id] = shortcutInfoToSave;
            }
        }

        public void RemoveCommandShortcut(KeyboardShortcut shortcut)
        {
            if (shortcut == null)
            {
                throw new ArgumentNullException("shortcut");
            }

            if (!_commandShortcuts.ContainsKey(shortcut.ShellCommandId))
            {
                return;
            }

            if (_commandShortcuts[shortcut.ShellCommandId].Values.FirstOrDefault(s => s.Shortcut.Id == shortcut.Id) == null)
            {
                return;
            }

            _commandShortcuts[shortcut.ShellCommandId].Remove(shortcut.Id);
        }

        public void SetDefaultShortcuts()
        {
            foreach (var keyValuePair in _shellCommands)
            {
                keyValuePair.Value.HasDefaultShortcuts = true;
            }
        }

        internal void RemoveAllUserShortcuts()
        {
            foreach (var shortcutDictionary in _commandShortcuts.Values)
            {
                // ToList is needed because RemoveCommandShortcut changes this dictionary while it
                // is being enumerated.
                foreach (var shortcutInfo in shortcutDictionary.Values.ToList())
                {
                    if (!shortcutInfo.IsDefaultShortcut)
                    {
                        RemoveCommandShortcut(shortcutInfo.Shortcut);
                    }
                }
            }
        }
        #endregion


        #region ShortcutServiceXmlNode

        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // This reset must come before reading, so the file fully replaces earlier user state.
            // Default shortcuts are kept. Missing sections leave every command on its defaults.
            SetDefaultShortcuts();
            RemoveAllUserShortcuts();

            XmlHelper.ReadXmlTag(reader, null, () =>
          {
              if (reader.LocalName == UserShortcutListXmlNode)
              {
                  XmlHelper.ReadXmlTag(reader, null, () =>
                  {
                      // Each KeyboardShortcut.ReadXml call must move the reader past its element,
                      // or this loop never ends.
                      while (reader.LocalName == "shortcut")
                      {
                          var cmd = new KeyboardShortcut();
                          cmd.ReadXml(reader);
                          AddCommandShortcut(cmd, false);
                      }
                  });
              }

              if (reader.LocalName == CommandListXmlNode)
              {
                  XmlHelper.ReadXmlTag(reader, null, () =>
                  {
                      while (reader.LocalName == ShellCommandInfo.XmlNode)
                      {
                          var cmdInfo = new ShellCommandInfo();
                          cmdInfo.ReadXml(reader);
                          // Only false is applied, because SetDefaultShortcuts above has already
                          // set every command to true.
                          if (!cmdInfo.HasDefaultShortcuts)
                          {
                              SetCommandHasDefaultShortcuts(cmdInfo.ShellCommandId, false);
                          }
                      }
                  });
              }
          });
        }

        internal IEnumerable<KeyboardShortcut> AllUserShortcuts()
        {
            List<KeyboardShortcut> userShortcuts = new List<KeyboardShortcut>();

            foreach (Dictionary<Guid, KeyboardShortcutInfo> dict in _commandShortcuts.Values)
            {
                foreach (var shortcutInfo in dict.Values.Where(s => !s.IsDefaultShortcut))
                {
                    userShortcuts.Add(shortcutInfo.Shortcut);
                }
            }

            return userShortcuts;
        }

        public Common.IShellCommand RegisteredCommand(Guid shellCommandId)
        {
            if (!_shellCommands.ContainsKey(shellCommandId))
            {
                return null;
            }

            return _shellCommands[shellCommandId].ShellCommand;
        }

        internal IEnumerable<ShellCommandInfo> CommandsWithUserShortcuts()
        {
            var result = new List<ShellCommandInfo>();

            foreach (var cmd in _shellCommands.Values)
            {
                if (!cmd.HasDefaultShortcuts)
                {
                    result.Add(cmd);
                }
            }

            return result;
        }

        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            XmlHelper.WriteXmlTag(writer, XmlNode, () =>
          {
              List<KeyboardShortcut> userShortcuts = AllUserShortcuts().ToList();
              // Empty sections are not written at all. ReadXml accepts their absence.
              if (userShortcuts.Count > 0)
              {
                  XmlHelper.WriteXmlTag(writer, UserShortcutListXmlNode, () =>
                  {
                      foreach (var sc in userShortcuts)
                      {
                          sc.WriteXml(writer);
                      }
                  });
              }

              // User shortcuts are saved above even for commands currently on defaults, so
              // switching back to user shortcuts later finds them again.
              List<ShellCommandInfo> commandsWithUserShortcuts = CommandsWithUserShortcuts().ToList();
              if (commandsWithUserShortcuts.Count > 0)
              {
                  XmlHelper.WriteXmlTag(writer, CommandListXmlNode, () =>
                  {
                      foreach (var cmdInfo in commandsWithUserShortcuts)
                      {
                          cmdInfo.WriteXml(writer);
                      }
                  });
              }
          });
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        #endregion
    }
}
