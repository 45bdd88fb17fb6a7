#!/usr/bin/env bash
# One command: installs what the build needs, builds VeldeVo.sln and runs every test assembly
# under Mono. Ends with one line "N passed, N failed"; exits non-zero on any failure.
set -u
cd "$(dirname "$0")"
need=()
command -v mono >/dev/null || need+=(mono-devel)
command -v xvfb-run >/dev/null || need+=(xvfb)
[ -e /usr/lib/libgdiplus.so ] || [ -e /usr/lib/libgdiplus.so.0 ] || ls /usr/lib/*/libgdiplus.so* >/dev/null 2>&1 || need+=(libgdiplus)
ls /usr/lib/*/libsqlite3.so.0 >/dev/null 2>&1 || need+=(libsqlite3-0)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null || { echo "apt-get install failed"; exit 1; }
fi
export MONO_IOMAP=all
dotnet build VeldeVo.sln -nologo -v:q -clp:ErrorsOnly || { echo "0 passed, 1 failed (build)"; exit 1; }
runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
mkdir -p test-results
passed=0; failed=0
for proj in $(grep -o '"tests[\\/][^"]*\.csproj"' VeldeVo.sln | tr -d '"' | tr '\\' /); do
  name=$(basename "$proj" .csproj)
  dll="$(dirname "$proj")/bin/Debug/$name.dll"
  (cd "$(dirname "$dll")" && timeout 900 xvfb-run -a mono "$runner" "$(basename "$dll")" -noshadow -parallel none -xml "../../../../test-results/$name.xml")
  rc=$?
  xml="test-results/$name.xml"
  if [ -f "$xml" ]; then
    p=$(grep -o '<assembly [^>]*' "$xml" | grep -o ' passed="[0-9]*"' | grep -o '[0-9]*')
    f=$(grep -o '<assembly [^>]*' "$xml" | grep -o ' failed="[0-9]*"' | grep -o '[0-9]*')
    passed=$((passed + ${p:-0})); failed=$((failed + ${f:-0}))
    [ "$rc" -ne 0 ] && [ "${f:-0}" -eq 0 ] && failed=$((failed + 1))
  else
    echo "$name: no result ($rc)"; failed=$((failed + 1))
  fi
  rm -f "$xml"
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
