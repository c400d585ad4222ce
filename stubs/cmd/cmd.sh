#!/bin/sh
# Stand-in for Windows' command interpreter (C:\Windows\System32\cmd.exe) as the manager's
# RunBackupMySQL / RunImportMySQL drive it: commands come one a line on standard input until
# "exit", or "exit %ERRORLEVEL%", which ends with the last command's exit status. A command's
# program, written as a Windows path to <name>[version].exe ("Tools\mysqldump10.exe"), runs as
# <name> from the PATH (here MariaDB's client tools); sh runs the rest of the line with its quotes
# and its < and > redirections. setup.sh installs this file under the name that Mono looks for on
# the PATH: "C:\Windows\System32\cmd.exe" in /usr/local/bin.
echo "Command interpreter stand-in"
echo
errorlevel=0
while IFS= read -r line; do
    line=$(printf '%s' "$line" | tr -d '\r' | sed "s/%ERRORLEVEL%/$errorlevel/g")
    case "$line" in
        exit) exit 0 ;;
        "exit "*) exit "${line#exit }" ;;
        "") continue ;;
    esac
    sh -c "$(printf '%s' "$line" | sed -E 's/^"[^"]*\\([A-Za-z_]+)[0-9.]*\.exe"/\1/')"
    errorlevel=$?
done
